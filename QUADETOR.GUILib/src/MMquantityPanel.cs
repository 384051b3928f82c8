/*
 * A DevExpress user control that builds a quantity's name string in one of three forms chosen by
 * rgType: standard names made from group, subgroup, value and phase; meter names starting with
 * "EM_"; and IO names starting with "IO_" that list up to 16 named bits. Set parses an existing
 * name back into the controls, using GetGroupSgNamePn to split it on '_', while the GUI flag stops
 * the change handlers this triggers from raising ChangeEvent. User edits go through
 * rgType_EditValueChanged or, for the bit rows, ce1_EditValueChanged, te1_EditValueChanged and
 * GetIOResult. These rebuild the name into Result and Velicina and pass it to ChangeText. The IO
 * handlers reach the bit controls only through the ce and te arrays, so the constructor must fill
 * those arrays after InitializeComponent.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
	/// <summary>
	/// Editor for the short name of a quantity. Result and Velicina hold the current name, and
	/// ChangeEvent reports it after each user edit.
	/// </summary>
	public class MMquantityPanel: XtraUserControl
	{
		public string Velicina;
		public string Jednotka;
		public string Result;
		public bool OK=false;
		/// <summary>
		/// True while Set fills the controls. Every control's change handler still runs, but no
		/// ChangeEvent is raised.
		/// </summary>
		bool GUI=false;
		/// <summary>
		/// Changes only the captions. The radio item values such as "none" or "Phase 1" stay as
		/// InitializeComponent set them, so translation never alters a built name, even though the
		/// meter branch uses rgPhase.EditValue. The item indexes must match the lists built there:
		/// five phases, six subgroups and three types.
		/// </summary>
		void Translate()
		{
			gIO.Text = global::Resources.GlobalTR.Name;
			labelControl1.Text=global::Resources.GlobalTR.Type;
			labelControl11.Text = global::Resources.GlobalTR.Length+":";
			labelControl2.Text=global::Resources.GlobalTR.Value;
			labelControl3.Text=global::Resources.GlobalTR.Group;
			labelControl4.Text=global::Resources.GlobalTR.Elmeter;
			labelControl5.Text=global::Resources.GlobalTR.Phase;
			labelControl6.Text=global::Resources.GlobalTR.SubGroup;
			labelControl8.Text=global::Resources.GlobalTR.IOBit;
			labelControl9.Text=global::Resources.GlobalTR.Name;

			
			rgPhase.Properties.Items[0].Description=global::Resources.GlobalTR.None;
			rgPhase.Properties.Items[1].Description=string.Format(global::Resources.GlobalTR.Phase0, 1);
			rgPhase.Properties.Items[2].Description=string.Format(global::Resources.GlobalTR.Phase0, 2);
			rgPhase.Properties.Items[3].Description=string.Format(global::Resources.GlobalTR.Phase0, 3);
			rgPhase.Properties.Items[4].Description=global::Resources.GlobalTR.Num3Phase;

			rgSubGroup.Properties.Items[0].Description=global::Resources.GlobalTR.None;
			rgSubGroup.Properties.Items[1].Description=global::Resources.GlobalTR.Avg;
			rgSubGroup.Properties.Items[2].Description=global::Resources.GlobalTR.Max;
			rgSubGroup.Properties.Items[3].Description=global::Resources.GlobalTR.Min;
			rgSubGroup.Properties.Items[4].Description=global::Resources.GlobalTR.MaxTime;
			rgSubGroup.Properties.Items[5].Description=global::Resources.GlobalTR.MinTime;
			rgType.Properties.Items[0].Description=global::Resources.GlobalTR.Standart;
			rgType.Properties.Items[1].Description=global::Resources.GlobalTR.Elmeter;
			rgType.Properties.Items[2].Description=global::Resources.GlobalTR.IO;
		}
		
		/// <summary>
		/// Index i is bit i: ce1 has caption "0" and ce16 has "15".
		/// </summary>
		DevExpress.XtraEditors.CheckEdit[] ce=new DevExpress.XtraEditors.CheckEdit[16];
		/// <summary>
		/// te[i] holds the name text for bit i and is paired with ce[i]. All IO code indexes both
		/// arrays with the same i.
		/// </summary>
		DevExpress.XtraEditors.TextEdit[] te=new DevExpress.XtraEditors.TextEdit[16];
		
		public MMquantityPanel()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it writes to radio items created there.
			Translate();
			// The bit handlers look up controls only through these arrays, so the arrays must be
			// filled before any bit or text event can run.
			ce[0]=ce1;
			ce[1]=ce2;
			ce[2]=ce3;
			ce[3]=ce4;
			ce[4]=ce5;
			ce[5]=ce6;
			ce[6]=ce7;
			ce[7]=ce8;
			ce[8]=ce9;
			ce[9]=ce10;
			ce[10]=ce11;
			ce[11]=ce12;
			ce[12]=ce13;
			ce[13]=ce14;
			ce[14]=ce15;
			ce[15]=ce16;
			te[0]=te1;
			te[1]=te2;
			te[2]=te3;
			te[3]=te4;
			te[4]=te5;
			te[5]=te6;
			te[6]=te7;
			te[7]=te8;
			te[8]=te9;
			te[9]=te10;
			te[10]=te11;
			te[11]=te12;
			te[12]=te13;
			te[13]=te14;
			te[14]=te15;
			te[15]=te16;
		}
		
		public delegate void TextEventHandler(string text);
		public event TextEventHandler ChangeEvent;
		/// <summary>
		/// Has no effect when nothing is subscribed. The handlers call it only while GUI is false.
		/// </summary>
		public void ChangeText(string text)
		{
			ChangeEvent?.Invoke(text);
		}
		

		/// <summary>
		/// Parses an existing name into the controls. Any exception is swallowed, and Velicina,
		/// Jednotka and Result still take the input unchanged. A null or empty name leaves the
		/// controls as they are.
		/// </summary>
		public void Set(string Velicina,string Jednotka)
		{
			// Must be set before any control is touched. Each assignment below to SelectedIndex,
			// EditValue, Checked or Text fires the shared handlers, which rebuild Result. GUI only
			// keeps them from reporting it.
			GUI=true;
			try
			{
				if(!string.IsNullOrEmpty(Velicina))
				{
					if(Velicina.StartsWith("EM_"))
					{
						rgType.SelectedIndex=1;
						// Only Item3, the last '_' part, is used in this branch. "EM_Phase 1_EP1+"
						// gives "EP1+", and "EM_3EP" gives "3EP".
						QUADETOR.Types.TupleC<string,string,string,string, bool> vs=GetGroupSgNamePn(Velicina);
						
						
						//phase
						if(vs.Item3.StartsWith("3"))
						{
							rgPhase.SelectedIndex=4; //3phase
							vs.Item3=vs.Item3.Remove(0,1);
						}
						else if(vs.Item3.EndsWith("1"))
						{
							rgPhase.SelectedIndex=1;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else if(vs.Item3.EndsWith("2"))
						{
							rgPhase.SelectedIndex=2;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else if(vs.Item3.EndsWith("3"))
						{
							rgPhase.SelectedIndex=3;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else if(vs.Item3.EndsWith("1+"))
						{
							rgPhase.SelectedIndex=1;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="+";
						}
						else if(vs.Item3.EndsWith("2+"))
						{
							rgPhase.SelectedIndex=2;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="+";
						}
						else if(vs.Item3.EndsWith("3+"))
						{
							rgPhase.SelectedIndex=3;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="+";
						}
						else if(vs.Item3.EndsWith("1-"))
						{
							rgPhase.SelectedIndex=1;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="-";
						}
						else if(vs.Item3.EndsWith("2-"))
						{
							rgPhase.SelectedIndex=2;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="-";
						}
						else if(vs.Item3.EndsWith("3-"))
						{
							rgPhase.SelectedIndex=3;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="-";
						}
						
						// Only known meter codes select an rgElmeter item. Any other text only
						// reaches cValue.
						if(vs.Item3=="EP") rgElmeter.EditValue=vs.Item3;
						if(vs.Item3=="EQ") rgElmeter.EditValue=vs.Item3;
						if(vs.Item3=="EP+") rgElmeter.EditValue=vs.Item3;
						if(vs.Item3=="EP-") rgElmeter.EditValue=vs.Item3;
						if(vs.Item3=="EQL") rgElmeter.EditValue=vs.Item3;
						if(vs.Item3=="EQC") rgElmeter.EditValue=vs.Item3;
						// cValue is filled even though the shared handler disables it in meter
						// mode.
						cValue.Text=vs.Item3;
					}
					else if(Velicina.StartsWith("IO_"))
					{
						// This fires the shared handler, which shows gIO before the bits are
						// filled.
						rgType.SelectedIndex=2;
						cGroup.Text="";
						string[] SC=new string[16];
						string GroupName;
						// The "IO_" prefix is removed before splitting. An empty entry in SC marks
						// an unused bit.
						QUADETOR.Types.QUADETORConvert.ModbusIOSplit(Velicina.Remove(0,3),SC,out GroupName);
						cGroup.Text=GroupName;
						for(int i=0;i<16;i++)
						{
							string Name=SC[i];
							
							if(string.IsNullOrEmpty(Name))
							{
								// The text of an unchecked bit is kept, but GetIOResult ignores
								// it.
								ce[i].Checked=false;
							}
							else
							{
								// When the value changes, this fires ce1_EditValueChanged, which
								// enables te[i] and reruns GetIOResult before the text below is
								// set. The partial Result from that rerun is overwritten at the
								// end of Set.
								ce[i].Checked=true;
								te[i].Text=Name;
							}
						}
					}
					else
					{
						rgType.SelectedIndex=0;
						QUADETOR.Types.TupleC<string,string,string,string, bool> vs=GetGroupSgNamePn(Velicina);
						// For "U_avg_U2" this gives group "U", subgroup "avg" and value text "U2".
						cGroup.Text=vs.Item1;
						if(vs.Item2=="")
						{
							rgSubGroup.SelectedIndex=0;
						}
						else
						{
							// Index 0 is chosen separately because the "none" item's value is
							// null, not an empty string.
							rgSubGroup.EditValue=vs.Item2;
						}
						
						//phase
						if(vs.Item3.StartsWith("3"))
						{
							rgPhase.SelectedIndex=4; //3phase
							vs.Item3=vs.Item3.Remove(0,1);
						}
						else if(vs.Item3.EndsWith("12"))
						{
							rgPhase.SelectedIndex=1;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="LL";
						}
						else if(vs.Item3.EndsWith("23"))
						{
							rgPhase.SelectedIndex=2;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="LL";
						}
						else if(vs.Item3.EndsWith("31"))
						{
							rgPhase.SelectedIndex=3;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-2,2);
							vs.Item3+="LL";
						}
						else if(vs.Item3.EndsWith("1"))
						{
							rgPhase.SelectedIndex=1;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else if(vs.Item3.EndsWith("2"))
						{
							rgPhase.SelectedIndex=2;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else if(vs.Item3.EndsWith("3"))
						{
							rgPhase.SelectedIndex=3;
							vs.Item3=vs.Item3.Remove(vs.Item3.Length-1,1);
						}
						else
						{
							rgPhase.SelectedIndex=0;
						}
						cValue.Text=vs.Item3;
					}
				}
			}
			catch{}
			// Reached on every path because the catch swallows all exceptions, so GUI never stays
			// true after Set.
			this.Velicina=Velicina;
			this.Jednotka=Jednotka;
			// Result keeps the input, not a name rebuilt from the controls.
			this.Result=Velicina;
			GUI=false;
		}
		
		/// <summary>
		/// Splits on '_'. The first part is the group, the last is the name, and the one before the
		/// last is the subgroup when there are three or more. Middle parts join the group with '/'.
		/// "A_B_avg_U1" gives "A/B", "avg", "U1". Item5 is true only when "EM_" was stripped.
		/// </summary>
		public QUADETOR.Types.TupleC<string,string,string,string, bool> GetGroupSgNamePn(string n)
		{
			// n must not be null. Set checks for this before calling.
			bool Meter=false;
			if(n.StartsWith("EM_"))
			{
				Meter=true;
				n=n.Remove(0,3);
			}
			string g="";
			string sg="";
			string name="";
			string namePhn="";

			// Split always returns at least one element, so group[0] and the last index exist.
			string[] group=n.Split('_');
			// With no '_' the whole string is the name, and group and subgroup stay empty.
			name=n;
			if(group.Length>1)
			{
				g=group[0];
				name=group[group.Length-1];
				if(group.Length>2)
				{
					sg=group[group.Length-2];
				}
				// Parts 1 to Length-3 are the middle parts. "A_B_C_avg_U1" gives group "A/B/C",
				// subgroup "avg" and name "U1". With exactly two parts, "A_U1" gives group "A", no
				// subgroup and name "U1".
				if(group.Length>3)
				{
					for(int i=1;i<group.Length-2;i++)
					{
						g=g+"/"+group[i];
					}
				}
			}
			
			// Rejoins with '_' and adds "_C". Nested groups keep their '/', so "A_B_avg_U1" gives
			// "A/B_avg_U1_C".
			namePhn=
				(g=="" ? "" : g+"_")+
				(sg=="" ? "" : sg+"_")+
				name+
				"_C";
			return new QUADETOR.Types.TupleC<string,string,string,string, bool>(g,sg,name,namePhn, Meter);
		}

		/// <summary>
		/// Shared handler for type, group, subgroup, value, phase and meter. It rebuilds the name
		/// from the current controls.
		/// </summary>
		void rgType_EditValueChanged(object sender, EventArgs e)
		{
			// Runs for every change to type, group, subgroup, value, phase or meter, including the
			// changes Set makes, so nv is always rebuilt from scratch.
			string nv="";
			if(rgType.SelectedIndex==0)
			{
				cGroup.Enabled=rgSubGroup.Enabled=cValue.Enabled=true;
				rgElmeter.Enabled=false;
				gIO.Visible=false;
				
				// Group and subgroup each bring their own trailing '_' separator, so an empty
				// group adds nothing.
				if(!string.IsNullOrEmpty(cGroup.Text)) nv+=cGroup.Text+"_";
				if(rgSubGroup.SelectedIndex!=0)
					nv+=rgSubGroup.EditValue+"_";
				// "f" never gets a phase suffix.
				if(cValue.Text=="f") nv+=cValue.Text;
				else
				{
					// Three-phase puts "3" in front, other phases put their index after. With
					// group "U", avg and phase 2, "U" gives "U_avg_U2".
					if(rgPhase.SelectedIndex==4) nv+="3"+cValue.EditValue;
					else nv+=cValue.Text+(rgPhase.SelectedIndex==0 ? "" : rgPhase.SelectedIndex.ToString());

				}
				// Turns "ULL" into "U" plus a two-digit line pair. With group "U" and phase 1, nv
				// is "U_ULL1", which becomes "U_U1" plus 1%3+1 = 2, giving "U_U12". Phase 2 gives
				// "U_U23", and phase 3 gives "U_U31" because 3%3+1 = 1.
				if(cValue.Text=="ULL") nv=nv.Replace("ULL","U")+(rgPhase.SelectedIndex%3+1);

				Result=Velicina=nv;
			}
			else if(rgType.SelectedIndex==1)
			{
				// Meter names ignore group, subgroup and value, so those controls are disabled.
				cGroup.Enabled=rgSubGroup.Enabled=cValue.Enabled=false;
				rgElmeter.Enabled=true;
				gIO.Visible=false;

				nv="EM_";
				// Three-phase skips rgPhase.EditValue, whose value for that item is "<Null>".
				// "EP+" gives "EM_3EP+", which Set reads back as three-phase "EP+".
				if(rgPhase.SelectedIndex==4)
				{
					//3phase
					nv+="3"+rgElmeter.EditValue;
					Result=Velicina=nv;
				}
				else
				{
					// Phase 1 with "EP+" first gives "EM_Phase 1_EP+1". The sign is then moved to
					// the end, giving "EM_Phase 1_EP1+", which Set parses back.
					nv+=rgPhase.EditValue+"_"+rgElmeter.EditValue+rgPhase.SelectedIndex;
					if(nv.Contains("+")) nv=nv.Replace("+","")+"+";
					if(nv.Contains("-")) nv=nv.Replace("-","")+"-";
					
					Result=Velicina=nv;
				}
			}
			else if(rgType.SelectedIndex==2)
			{
				// The enabled state of subgroup and value is left as the previous mode set it.
				gIO.Visible=true;
				cGroup.Enabled=true;
				GetIOResult();
			}
			// In IO mode GetIOResult may already have raised ChangeEvent, so this reports the same
			// Result a second time. With no named bits, this is the only report and it carries an
			// empty name.
			if(!GUI)
			{
				ChangeText(Result);
			}
		}
		//IO
		void ce1_EditValueChanged(object sender, EventArgs e)
		{
			// Finds which check box fired. It stays 0 if the sender is not in ce.
			int ic=0;
			// The 16 check boxes share this handler, so the sender's index is found by reference
			// comparison.
			for(int i=0;i<16;i++)
			{
				if(ce[i]==sender)
				{
					ic=i;
					break;
				}
			}
			// A text box is editable only while its bit is checked. All of them start disabled.
			te[ic].Enabled=ce[ic].Checked;
			GetIOResult();
		}
		
		/// <summary>
		/// Shared by all 16 bit text boxes. Any text change rebuilds the whole IO name.
		/// </summary>
		void te1_EditValueChanged(object sender, EventArgs e)
		{
			GetIOResult();
		}
		
		/// <summary>
		/// Only checked bits with non-empty text count. Duplicate names are flagged, but the name
		/// is still built. With no bits Result becomes empty and no ChangeEvent is raised.
		/// </summary>
		void GetIOResult()
		{
			// Set when at least one bit is both checked and named.
			bool Radek=false;
			// Set when two counted bits carry the same text.
			bool PatrneStejnyRadekProChecknute=false;
			string[] SC = new string[16];
			for(int i=0;i<16;i++)
			{
				if(ce[i].Checked && !string.IsNullOrEmpty(te[i].Text))
				{
					Radek=true;
					SC[i]=te[i].Text;
					// Compares each counted bit only with the later ones, using exact,
					// case-sensitive string equality. Every duplicate pair is still found once.
					for(int j=i+1;j<16;j++)
					{
						if(ce[j].Checked && !string.IsNullOrEmpty(te[j].Text) && te[j].Text==te[i].Text)
						{
							PatrneStejnyRadekProChecknute=true;
						}
					}
				}
			}
			if(!Radek)
			{
				Result=Velicina="";
				return;
			}

			string Name="IO_"+QUADETOR.Types.QUADETORConvert.ModbusIOConcat(SC,cGroup.Text);
			// If the concatenation adds nothing, the name is left empty rather than the bare
			// prefix.
			if(Name=="IO_") Name="";
			// The length is taken before the cut, so the label can show "34 / 30" while the name
			// is cut to 30.
			int len=Name.Length;
			if(len>30)
				Name=Name.Remove(30);

			// The label is fully rewritten on every call, so earlier warnings never pile up.
			lLEN.Text=len.ToString()+" / 30";
			if(len>30)
			{
				lLEN.ForeColor=System.Drawing.Color.Red;
				lLEN.Text+=" : Maximum length reached, use another register";
			}
			else
				lLEN.ForeColor=System.Drawing.Color.Black;

			// Added after any length warning, so both messages can show at once in red.
			if(PatrneStejnyRadekProChecknute)
			{
				lLEN.ForeColor=System.Drawing.Color.Red;
				lLEN.Text+=" : Same names are not allowed";
			}

			Result=Velicina=Name;
			if(!GUI)
			{
				ChangeText(Result);
			}
		}
		/*
		########################################################################
			TEXT EDIT
		########################################################################
		*/
		
		void te1_KeyPress(object sender, KeyPressEventArgs e)
		{
			//|
			if(e.KeyChar=='|') e.Handled=true;
			//_
			if(e.KeyChar=='_') e.Handled=true;
			// Setting Handled drops the key, so none of these characters can be typed into a bit
			// name. '_' is blocked because names are split on it.
			if(e.KeyChar=='/') e.Handled=true;
			if(e.KeyChar=='@') e.Handled=true;
		}
		
		/// <summary>
		/// '/' is allowed here, unlike in bit names, because nested groups are written with '/'.
		/// </summary>
		void cGroup_KeyPress(object sender, KeyPressEventArgs e)
		{
			//|
			if(e.KeyChar=='|') e.Handled=true;
			//_
			if(e.KeyChar=='_') e.Handled=true;
			// '_' is refused because GetGroupSgNamePn would split a typed group at it into group
			// and subgroup parts.
			if(e.KeyChar=='@') e.Handled=true;
		}

        /// <summary>
        /// Releases the designer's component container together with the control's children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control's starting EditValue is assigned before its handler is attached, so
        /// building the form runs none of the naming handlers. All 16 check boxes share
        /// ce1_EditValueChanged. All text boxes share te1_EditValueChanged and te1_KeyPress. Type,
        /// group, subgroup, value, phase and meter all share rgType_EditValueChanged. The bit text
        /// boxes start disabled, and gIO starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gIO = new DevExpress.XtraEditors.PanelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.lLEN = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.te16 = new DevExpress.XtraEditors.TextEdit();
            this.ce16 = new DevExpress.XtraEditors.CheckEdit();
            this.te15 = new DevExpress.XtraEditors.TextEdit();
            this.ce15 = new DevExpress.XtraEditors.CheckEdit();
            this.te14 = new DevExpress.XtraEditors.TextEdit();
            this.ce14 = new DevExpress.XtraEditors.CheckEdit();
            this.te13 = new DevExpress.XtraEditors.TextEdit();
            this.ce13 = new DevExpress.XtraEditors.CheckEdit();
            this.te12 = new DevExpress.XtraEditors.TextEdit();
            this.ce12 = new DevExpress.XtraEditors.CheckEdit();
            this.te11 = new DevExpress.XtraEditors.TextEdit();
            this.ce11 = new DevExpress.XtraEditors.CheckEdit();
            this.te10 = new DevExpress.XtraEditors.TextEdit();
            this.ce10 = new DevExpress.XtraEditors.CheckEdit();
            this.te9 = new DevExpress.XtraEditors.TextEdit();
            this.ce9 = new DevExpress.XtraEditors.CheckEdit();
            this.te8 = new DevExpress.XtraEditors.TextEdit();
            this.ce8 = new DevExpress.XtraEditors.CheckEdit();
            this.te7 = new DevExpress.XtraEditors.TextEdit();
            this.ce7 = new DevExpress.XtraEditors.CheckEdit();
            this.te6 = new DevExpress.XtraEditors.TextEdit();
            this.ce6 = new DevExpress.XtraEditors.CheckEdit();
            this.te5 = new DevExpress.XtraEditors.TextEdit();
            this.ce5 = new DevExpress.XtraEditors.CheckEdit();
            this.te4 = new DevExpress.XtraEditors.TextEdit();
            this.ce4 = new DevExpress.XtraEditors.CheckEdit();
            this.te3 = new DevExpress.XtraEditors.TextEdit();
            this.ce3 = new DevExpress.XtraEditors.CheckEdit();
            this.te2 = new DevExpress.XtraEditors.TextEdit();
            this.ce2 = new DevExpress.XtraEditors.CheckEdit();
            this.te1 = new DevExpress.XtraEditors.TextEdit();
            this.ce1 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cValue = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rgElmeter = new DevExpress.XtraEditors.RadioGroup();
            this.cGroup = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rgPhase = new DevExpress.XtraEditors.RadioGroup();
            this.rgSubGroup = new DevExpress.XtraEditors.RadioGroup();
            this.rgType = new DevExpress.XtraEditors.RadioGroup();
            this.gName = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.gIO)).BeginInit();
            this.gIO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgElmeter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgPhase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSubGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gName)).BeginInit();
            this.gName.SuspendLayout();
            this.SuspendLayout();
            // 
            // gIO
            // 
            this.gIO.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gIO.Controls.Add(this.labelControl11);
            this.gIO.Controls.Add(this.lLEN);
            this.gIO.Controls.Add(this.labelControl9);
            this.gIO.Controls.Add(this.labelControl8);
            this.gIO.Controls.Add(this.te16);
            this.gIO.Controls.Add(this.ce16);
            this.gIO.Controls.Add(this.te15);
            this.gIO.Controls.Add(this.ce15);
            this.gIO.Controls.Add(this.te14);
            this.gIO.Controls.Add(this.ce14);
            this.gIO.Controls.Add(this.te13);
            this.gIO.Controls.Add(this.ce13);
            this.gIO.Controls.Add(this.te12);
            this.gIO.Controls.Add(this.ce12);
            this.gIO.Controls.Add(this.te11);
            this.gIO.Controls.Add(this.ce11);
            this.gIO.Controls.Add(this.te10);
            this.gIO.Controls.Add(this.ce10);
            this.gIO.Controls.Add(this.te9);
            this.gIO.Controls.Add(this.ce9);
            this.gIO.Controls.Add(this.te8);
            this.gIO.Controls.Add(this.ce8);
            this.gIO.Controls.Add(this.te7);
            this.gIO.Controls.Add(this.ce7);
            this.gIO.Controls.Add(this.te6);
            this.gIO.Controls.Add(this.ce6);
            this.gIO.Controls.Add(this.te5);
            this.gIO.Controls.Add(this.ce5);
            this.gIO.Controls.Add(this.te4);
            this.gIO.Controls.Add(this.ce4);
            this.gIO.Controls.Add(this.te3);
            this.gIO.Controls.Add(this.ce3);
            this.gIO.Controls.Add(this.te2);
            this.gIO.Controls.Add(this.ce2);
            this.gIO.Controls.Add(this.te1);
            this.gIO.Controls.Add(this.ce1);
            this.gIO.Location = new System.Drawing.Point(4, 88);
            this.gIO.Name = "gIO";
            this.gIO.Size = new System.Drawing.Size(470, 248);
            this.gIO.TabIndex = 10;
            this.gIO.Visible = false;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(3, 229);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(70, 13);
            this.labelControl11.TabIndex = 0;
            this.labelControl11.Text = "Len:";
            // 
            // lLEN
            // 
            this.lLEN.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lLEN.Location = new System.Drawing.Point(79, 230);
            this.lLEN.Name = "lLEN";
            this.lLEN.Size = new System.Drawing.Size(266, 13);
            this.lLEN.TabIndex = 0;
            this.lLEN.Text = "0 / 30";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(79, 3);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(110, 13);
            this.labelControl9.TabIndex = 0;
            this.labelControl9.Text = "Name";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl8.Location = new System.Drawing.Point(3, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(70, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "IO bit";
            // 
            // te16
            // 
            this.te16.Enabled = false;
            this.te16.Location = new System.Drawing.Point(312, 204);
            this.te16.Name = "te16";
            this.te16.Size = new System.Drawing.Size(133, 20);
            this.te16.TabIndex = 31;
            this.te16.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce16
            // 
            this.ce16.Location = new System.Drawing.Point(271, 204);
            this.ce16.Name = "ce16";
            this.ce16.Properties.Caption = "15";
            this.ce16.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce16.Size = new System.Drawing.Size(35, 20);
            this.ce16.TabIndex = 30;
            this.ce16.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te15
            // 
            this.te15.Enabled = false;
            this.te15.Location = new System.Drawing.Point(312, 178);
            this.te15.Name = "te15";
            this.te15.Size = new System.Drawing.Size(133, 20);
            this.te15.TabIndex = 29;
            this.te15.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce15
            // 
            this.ce15.Location = new System.Drawing.Point(271, 178);
            this.ce15.Name = "ce15";
            this.ce15.Properties.Caption = "14";
            this.ce15.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce15.Size = new System.Drawing.Size(35, 20);
            this.ce15.TabIndex = 28;
            this.ce15.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te14
            // 
            this.te14.Enabled = false;
            this.te14.Location = new System.Drawing.Point(312, 152);
            this.te14.Name = "te14";
            this.te14.Size = new System.Drawing.Size(133, 20);
            this.te14.TabIndex = 27;
            this.te14.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce14
            // 
            this.ce14.Location = new System.Drawing.Point(271, 152);
            this.ce14.Name = "ce14";
            this.ce14.Properties.Caption = "13";
            this.ce14.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce14.Size = new System.Drawing.Size(35, 20);
            this.ce14.TabIndex = 26;
            this.ce14.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te13
            // 
            this.te13.Enabled = false;
            this.te13.Location = new System.Drawing.Point(312, 126);
            this.te13.Name = "te13";
            this.te13.Size = new System.Drawing.Size(133, 20);
            this.te13.TabIndex = 25;
            this.te13.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce13
            // 
            this.ce13.Location = new System.Drawing.Point(271, 126);
            this.ce13.Name = "ce13";
            this.ce13.Properties.Caption = "12";
            this.ce13.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce13.Size = new System.Drawing.Size(35, 20);
            this.ce13.TabIndex = 24;
            this.ce13.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te12
            // 
            this.te12.Enabled = false;
            this.te12.Location = new System.Drawing.Point(312, 100);
            this.te12.Name = "te12";
            this.te12.Size = new System.Drawing.Size(133, 20);
            this.te12.TabIndex = 23;
            this.te12.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce12
            // 
            this.ce12.Location = new System.Drawing.Point(271, 100);
            this.ce12.Name = "ce12";
            this.ce12.Properties.Caption = "11";
            this.ce12.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce12.Size = new System.Drawing.Size(35, 20);
            this.ce12.TabIndex = 22;
            this.ce12.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te11
            // 
            this.te11.Enabled = false;
            this.te11.Location = new System.Drawing.Point(312, 74);
            this.te11.Name = "te11";
            this.te11.Size = new System.Drawing.Size(133, 20);
            this.te11.TabIndex = 21;
            this.te11.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce11
            // 
            this.ce11.Location = new System.Drawing.Point(271, 75);
            this.ce11.Name = "ce11";
            this.ce11.Properties.Caption = "10";
            this.ce11.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce11.Size = new System.Drawing.Size(35, 20);
            this.ce11.TabIndex = 20;
            this.ce11.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te10
            // 
            this.te10.Enabled = false;
            this.te10.Location = new System.Drawing.Point(312, 48);
            this.te10.Name = "te10";
            this.te10.Size = new System.Drawing.Size(133, 20);
            this.te10.TabIndex = 19;
            this.te10.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce10
            // 
            this.ce10.Location = new System.Drawing.Point(277, 48);
            this.ce10.Name = "ce10";
            this.ce10.Properties.Caption = "9";
            this.ce10.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce10.Size = new System.Drawing.Size(29, 20);
            this.ce10.TabIndex = 18;
            this.ce10.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te9
            // 
            this.te9.Enabled = false;
            this.te9.Location = new System.Drawing.Point(312, 22);
            this.te9.Name = "te9";
            this.te9.Size = new System.Drawing.Size(133, 20);
            this.te9.TabIndex = 17;
            this.te9.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce9
            // 
            this.ce9.Location = new System.Drawing.Point(277, 22);
            this.ce9.Name = "ce9";
            this.ce9.Properties.Caption = "8";
            this.ce9.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce9.Size = new System.Drawing.Size(29, 20);
            this.ce9.TabIndex = 16;
            this.ce9.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te8
            // 
            this.te8.Enabled = false;
            this.te8.Location = new System.Drawing.Point(111, 204);
            this.te8.Name = "te8";
            this.te8.Size = new System.Drawing.Size(133, 20);
            this.te8.TabIndex = 15;
            this.te8.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce8
            // 
            this.ce8.Location = new System.Drawing.Point(76, 204);
            this.ce8.Name = "ce8";
            this.ce8.Properties.Caption = "7";
            this.ce8.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce8.Size = new System.Drawing.Size(29, 20);
            this.ce8.TabIndex = 14;
            this.ce8.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te7
            // 
            this.te7.Enabled = false;
            this.te7.Location = new System.Drawing.Point(111, 178);
            this.te7.Name = "te7";
            this.te7.Size = new System.Drawing.Size(133, 20);
            this.te7.TabIndex = 13;
            this.te7.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce7
            // 
            this.ce7.Location = new System.Drawing.Point(76, 178);
            this.ce7.Name = "ce7";
            this.ce7.Properties.Caption = "6";
            this.ce7.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce7.Size = new System.Drawing.Size(29, 20);
            this.ce7.TabIndex = 12;
            this.ce7.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te6
            // 
            this.te6.Enabled = false;
            this.te6.Location = new System.Drawing.Point(111, 152);
            this.te6.Name = "te6";
            this.te6.Size = new System.Drawing.Size(133, 20);
            this.te6.TabIndex = 11;
            this.te6.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce6
            // 
            this.ce6.Location = new System.Drawing.Point(76, 152);
            this.ce6.Name = "ce6";
            this.ce6.Properties.Caption = "5";
            this.ce6.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce6.Size = new System.Drawing.Size(29, 20);
            this.ce6.TabIndex = 10;
            this.ce6.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te5
            // 
            this.te5.Enabled = false;
            this.te5.Location = new System.Drawing.Point(111, 126);
            this.te5.Name = "te5";
            this.te5.Size = new System.Drawing.Size(133, 20);
            this.te5.TabIndex = 9;
            this.te5.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce5
            // 
            this.ce5.Location = new System.Drawing.Point(76, 126);
            this.ce5.Name = "ce5";
            this.ce5.Properties.Caption = "4";
            this.ce5.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce5.Size = new System.Drawing.Size(29, 20);
            this.ce5.TabIndex = 8;
            this.ce5.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te4
            // 
            this.te4.Enabled = false;
            this.te4.Location = new System.Drawing.Point(111, 100);
            this.te4.Name = "te4";
            this.te4.Size = new System.Drawing.Size(133, 20);
            this.te4.TabIndex = 7;
            this.te4.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce4
            // 
            this.ce4.Location = new System.Drawing.Point(76, 100);
            this.ce4.Name = "ce4";
            this.ce4.Properties.Caption = "3";
            this.ce4.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce4.Size = new System.Drawing.Size(29, 20);
            this.ce4.TabIndex = 6;
            this.ce4.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te3
            // 
            this.te3.Enabled = false;
            this.te3.Location = new System.Drawing.Point(111, 74);
            this.te3.Name = "te3";
            this.te3.Size = new System.Drawing.Size(133, 20);
            this.te3.TabIndex = 5;
            this.te3.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce3
            // 
            this.ce3.Location = new System.Drawing.Point(76, 74);
            this.ce3.Name = "ce3";
            this.ce3.Properties.Caption = "2";
            this.ce3.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce3.Size = new System.Drawing.Size(29, 20);
            this.ce3.TabIndex = 4;
            this.ce3.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te2
            // 
            this.te2.Enabled = false;
            this.te2.Location = new System.Drawing.Point(111, 48);
            this.te2.Name = "te2";
            this.te2.Size = new System.Drawing.Size(133, 20);
            this.te2.TabIndex = 3;
            this.te2.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce2
            // 
            this.ce2.Location = new System.Drawing.Point(76, 48);
            this.ce2.Name = "ce2";
            this.ce2.Properties.Caption = "1";
            this.ce2.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce2.Size = new System.Drawing.Size(29, 20);
            this.ce2.TabIndex = 2;
            this.ce2.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // te1
            // 
            this.te1.Enabled = false;
            this.te1.Location = new System.Drawing.Point(111, 22);
            this.te1.Name = "te1";
            this.te1.Size = new System.Drawing.Size(133, 20);
            this.te1.TabIndex = 1;
            this.te1.EditValueChanged += new System.EventHandler(this.te1_EditValueChanged);
            this.te1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te1_KeyPress);
            // 
            // ce1
            // 
            this.ce1.Location = new System.Drawing.Point(76, 22);
            this.ce1.Name = "ce1";
            this.ce1.Properties.Caption = "0";
            this.ce1.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ce1.Size = new System.Drawing.Size(29, 20);
            this.ce1.TabIndex = 0;
            this.ce1.EditValueChanged += new System.EventHandler(this.ce1_EditValueChanged);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(0, 95);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(70, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Sub group";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(0, 196);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(70, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Phase";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(0, 161);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(70, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Elmeter";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(0, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Type";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(0, 65);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(70, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Group";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(0, 227);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(70, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Value";
            // 
            // cValue
            // 
            this.cValue.EditValue = "U";
            this.cValue.Location = new System.Drawing.Point(74, 224);
            this.cValue.Name = "cValue";
            this.cValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cValue.Properties.DropDownRows = 20;
            this.cValue.Properties.Items.AddRange(new object[] {
            "f",
            "U",
            "ULL",
            "I",
            "P",
            "Q",
            "S",
            "Cos{fi}"});
            this.cValue.Size = new System.Drawing.Size(400, 20);
            this.cValue.TabIndex = 5;
            this.cValue.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            // 
            // rgElmeter
            // 
            this.rgElmeter.EditValue = "EP";
            this.rgElmeter.Enabled = false;
            this.rgElmeter.Location = new System.Drawing.Point(74, 154);
            this.rgElmeter.Name = "rgElmeter";
            this.rgElmeter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EP", "EP"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EP+", "EP+"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EP-", "EP-"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EQ", "EQ"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EQL", "EQL"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("EQC", "EQC")});
            this.rgElmeter.Size = new System.Drawing.Size(400, 29);
            this.rgElmeter.TabIndex = 3;
            this.rgElmeter.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            // 
            // cGroup
            // 
            this.cGroup.EditValue = "U";
            this.cGroup.Location = new System.Drawing.Point(74, 62);
            this.cGroup.Name = "cGroup";
            this.cGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cGroup.Properties.DropDownRows = 20;
            this.cGroup.Properties.Items.AddRange(new object[] {
            "f",
            "U",
            "I",
            "P",
            "Q",
            "S",
            "Cos"});
            this.cGroup.Size = new System.Drawing.Size(400, 20);
            this.cGroup.TabIndex = 1;
            this.cGroup.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            this.cGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cGroup_KeyPress);
            // 
            // rgPhase
            // 
            this.rgPhase.EditValue = "none";
            this.rgPhase.Location = new System.Drawing.Point(74, 189);
            this.rgPhase.Name = "rgPhase";
            this.rgPhase.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("none", "none"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Phase 1", "Phase 1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Phase 2", "Phase 2"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Phase 3", "Phase 3"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("<Null>", "3 Phase")});
            this.rgPhase.Size = new System.Drawing.Size(400, 29);
            this.rgPhase.TabIndex = 4;
            this.rgPhase.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            // 
            // rgSubGroup
            // 
            this.rgSubGroup.Location = new System.Drawing.Point(74, 88);
            this.rgSubGroup.Name = "rgSubGroup";
            this.rgSubGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "none"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("avg", "avg"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("max", "max"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("min", "min"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("maxTime", "maxTime"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("minTime", "minTime")});
            this.rgSubGroup.Size = new System.Drawing.Size(400, 60);
            this.rgSubGroup.TabIndex = 2;
            this.rgSubGroup.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            // 
            // rgType
            // 
            this.rgType.EditValue = 0;
            this.rgType.Location = new System.Drawing.Point(74, 29);
            this.rgType.Name = "rgType";
            this.rgType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Standart"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Elmeter"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "IO")});
            this.rgType.Size = new System.Drawing.Size(400, 27);
            this.rgType.TabIndex = 0;
            this.rgType.EditValueChanged += new System.EventHandler(this.rgType_EditValueChanged);
            // 
            // gName
            // 
            this.gName.Controls.Add(this.gIO);
            this.gName.Controls.Add(this.rgType);
            this.gName.Controls.Add(this.cValue);
            this.gName.Controls.Add(this.rgPhase);
            this.gName.Controls.Add(this.labelControl2);
            this.gName.Controls.Add(this.labelControl6);
            this.gName.Controls.Add(this.rgSubGroup);
            this.gName.Controls.Add(this.labelControl4);
            this.gName.Controls.Add(this.cGroup);
            this.gName.Controls.Add(this.labelControl1);
            this.gName.Controls.Add(this.rgElmeter);
            this.gName.Controls.Add(this.labelControl5);
            this.gName.Controls.Add(this.labelControl3);
            this.gName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gName.Location = new System.Drawing.Point(0, 0);
            this.gName.Name = "gName";
            this.gName.Size = new System.Drawing.Size(477, 340);
            this.gName.TabIndex = 0;
            this.gName.Text = "Name";
            // 
            // MMquantityPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gName);
            this.Name = "MMquantityPanel";
            this.Size = new System.Drawing.Size(477, 340);
            ((System.ComponentModel.ISupportInitialize)(this.gIO)).EndInit();
            this.gIO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.te16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgElmeter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgPhase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSubGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gName)).EndInit();
            this.gName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl gIO;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl lLEN;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit te16;
        private DevExpress.XtraEditors.CheckEdit ce16;
        private DevExpress.XtraEditors.TextEdit te15;
        private DevExpress.XtraEditors.CheckEdit ce15;
        private DevExpress.XtraEditors.TextEdit te14;
        private DevExpress.XtraEditors.CheckEdit ce14;
        private DevExpress.XtraEditors.TextEdit te13;
        private DevExpress.XtraEditors.CheckEdit ce13;
        private DevExpress.XtraEditors.TextEdit te12;
        private DevExpress.XtraEditors.CheckEdit ce12;
        private DevExpress.XtraEditors.TextEdit te11;
        private DevExpress.XtraEditors.CheckEdit ce11;
        private DevExpress.XtraEditors.TextEdit te10;
        private DevExpress.XtraEditors.CheckEdit ce10;
        private DevExpress.XtraEditors.TextEdit te9;
        private DevExpress.XtraEditors.CheckEdit ce9;
        private DevExpress.XtraEditors.TextEdit te8;
        private DevExpress.XtraEditors.CheckEdit ce8;
        private DevExpress.XtraEditors.TextEdit te7;
        private DevExpress.XtraEditors.CheckEdit ce7;
        private DevExpress.XtraEditors.TextEdit te6;
        private DevExpress.XtraEditors.CheckEdit ce6;
        private DevExpress.XtraEditors.TextEdit te5;
        private DevExpress.XtraEditors.CheckEdit ce5;
        private DevExpress.XtraEditors.TextEdit te4;
        private DevExpress.XtraEditors.CheckEdit ce4;
        private DevExpress.XtraEditors.TextEdit te3;
        private DevExpress.XtraEditors.CheckEdit ce3;
        private DevExpress.XtraEditors.TextEdit te2;
        private DevExpress.XtraEditors.CheckEdit ce2;
        private DevExpress.XtraEditors.TextEdit te1;
        private DevExpress.XtraEditors.CheckEdit ce1;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cValue;
        private DevExpress.XtraEditors.RadioGroup rgElmeter;
        private DevExpress.XtraEditors.ComboBoxEdit cGroup;
        private DevExpress.XtraEditors.RadioGroup rgPhase;
        private DevExpress.XtraEditors.RadioGroup rgSubGroup;
        private DevExpress.XtraEditors.RadioGroup rgType;
        private DevExpress.XtraEditors.GroupControl gName;
    }
}
