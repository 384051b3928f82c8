/*
 * A one-row editor for a single alarm entry of a NovPCType configuration, selected by an index
 * from 0 to 18. SetValue reads that entry's limit, delay, control-source bit and output bit masks
 * from the configuration into the label, three buttons and a five-item checked list. GetValue and
 * the button click handler write the checked list back into the same bit masks. The check handler
 * and CheckAR decide which buttons and list items may be used. Any of the three buttons opens a
 * setup dialog that works on this control, after which the row is written back and redrawn.
 */
using System;
using QUADETOR.Structures.Novar;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;

namespace QUADETOR.GUILib
{
	public partial class Novar2500AlarmItem : XtraUserControl
	{
		/// <summary>
		/// Alarm entry number, used both to choose the row layout and as the bit position in the
		/// configuration masks.
		/// </summary>
		public int index;
		public NovPCType c;
		public Novar2500ConfigPanelPFCcontrol PFCbasic;

		/// <summary>
		/// Stored by SetValue and handed back to SetValue after the setup dialog closes; not read
		/// elsewhere in this class.
		/// </summary>
		public int NOVAR_Outputs = 18;
		public float TU = 1.0f;
		public float TI = 1.0f;
		/// <summary>
		/// Assigned to a button's Tag to mark it as never enabled, because clbOutput_ItemCheck only
		/// enables buttons whose Tag is null.
		/// </summary>
		public bool NoEnable = true;

		public Novar2500AlarmItem()
		{
			InitializeComponent();
			// Item 0 starts checked until SetValue loads the real state from AlarmSig.
			clbOutput.Items[0].CheckState = CheckState.Checked;
		}

		public void SetValue(int index, NovPCType c, float TU, float TI, int NOVAR_Outputs, Novar2500ConfigPanelPFCcontrol PFCbasic)
		{
			this.index = index;
			this.c = c;
			this.TU = TU;
			this.TI = TI;
			this.NOVAR_Outputs = NOVAR_Outputs;
			this.PFCbasic = PFCbasic;
			switch(index)
			{
				case 0:
					lName.Text = "U<<";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "ULN";
					bTime.Text = GetTimeText(index, c);
					// Once a Tag is set it is not cleared anywhere in this class, so a control
					// reused for another index keeps these buttons disabled.
					bLimit.Tag = NoEnable;
					bControl.Tag = NoEnable;
					bTime.Tag = NoEnable;
					break;
				case 1:
					lName.Text = "U<";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "ULN";
					bTime.Text = GetTimeText(index, c);
					break;
				case 2:
					lName.Text = "U>";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "ULN";
					bTime.Text = GetTimeText(index, c);
					break;
				case 3:
					lName.Text = "I<";
					// This limit is stored in tenths of a percent, so a raw value of 55 displays
					// as "5.5%".
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]/10f);
					bControl.Text = "I";
					bTime.Text = GetTimeText(index, c);
					break;
				case 4:
					lName.Text = "I>";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "I";
					bTime.Text = GetTimeText(index, c);
					break;
				case 5:
					lName.Text = "CHL>";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "CHL";
					bTime.Text = GetTimeText(index, c);
					break;
				case 6:
					lName.Text = "THDU>";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "THDU";
					bTime.Text = GetTimeText(index, c);
					break;
				case 7:
					lName.Text = "THDI>";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]);
					bControl.Text = "THDI";
					bTime.Text = GetTimeText(index, c);
					break;
				case 8:
					// Versions above 0 show a two-sided power limit label.
					lName.Text = (c.version>0)?"P><":"P<";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]/10f);
					// The bit at this index in AlarmCQ picks the averaged variant of the control
					// quantity.
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"Pfh":"Pfhavg";
					bTime.Text = GetTimeText(index, c);
					break;
				case 9:
					lName.Text = "PF><";
					bLimit.Text = "...";
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"dQfh":"dQfhavg";
					bTime.Text = GetTimeText(index, c);
					bLimit.Tag = NoEnable;
					break;
				case 10:
					lName.Text = "NS>";
					// This entry's limit is shown as a plain count with "t." rather than a
					// percentage.
					bLimit.Text = string.Format("{0} t.", c.AlarmLimit[index]);
					bControl.Text = "...";
					bTime.Text = "...";
					bControl.Tag = NoEnable;
					bTime.Tag = NoEnable;
					break;
				case 11:
					lName.Text = "OE";
					bLimit.Text = string.Format("{0}%", c.AlarmLimit[index]/10f);
					bControl.Text = "...";
					bTime.Text = "...";
					bControl.Tag = NoEnable;
					bTime.Tag = NoEnable;
					break;
				case 12:
					lName.Text = "T1><";
					bLimit.Text = string.Format("{0}°C", c.AlarmLimit[index]);
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"Ti":"Te";
					bTime.Text = GetTimeText(index, c);
					break;
				case 13:
					lName.Text = "T2><";
					bLimit.Text = string.Format("{0}°C", c.AlarmLimit[index]);
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"Ti":"Te";
					bTime.Text = GetTimeText(index, c);
					break;
				case 14:
					lName.Text = "EXT";
					bLimit.Text = "...";
					bControl.Text = "DI";
					bTime.Text = GetTimeText(index, c);
					bLimit.Tag = NoEnable;
					break;
				case 15:
					lName.Text = "OoC";
					bLimit.Text = "...";
					bControl.Text = "...";
					bTime.Text = GetTimeText(index, c);
					bLimit.Tag = NoEnable;
					bControl.Tag = NoEnable;
					break;
				case 16:
					lName.Text = "RCF";
					bLimit.Text = "...";
					bControl.Text = "RC";
					bTime.Text = GetTimeText(index, c);
					bLimit.Tag = NoEnable;
					bControl.Tag = NoEnable;
					break;
				case 17: // PF>
					lName.Text = "PF>";
					// The stored limit is an angle in 1/300 radian units, shown in the current PF
					// display mode.
					bLimit.Text = string.Format("{0}", GetPFvalue(c.AlarmLimit[index]));
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"PFfh":"PFfhavg";
					bTime.Text = GetTimeText(index, c);
					break;
				case 18: // PF<
					lName.Text = "PF<";
					bLimit.Text = string.Format("{0}", GetPFvalue(c.AlarmLimit[index]));
					bControl.Text = ((c.AlarmCQ>>index & 1)==0)?"PFfh":"PFfhavg";
					bTime.Text = GetTimeText(index, c);
					break;
			}
			// Version 0 has no per-entry dependency bits, so items 1 to 3 are locked and checked,
			// and GetValue will then write all three dependency bits for this entry.
			if(c.version == 0)
			{
				clbOutput.Items[1].Enabled = false;
				clbOutput.Items[2].Enabled = false;
				clbOutput.Items[3].Enabled = false;
				clbOutput.Items[1].CheckState = CheckState.Checked;
				clbOutput.Items[2].CheckState = CheckState.Checked;
				clbOutput.Items[3].CheckState = CheckState.Checked;
			}
			else
			{
				// AlarmDependency holds three bits per entry, starting at bit index*3; for index
				// 18 these are bits 54 to 56 of the ulong.
				clbOutput.Items[1].CheckState = (c.AlarmDependency & ((ulong)1 << index*3))==0?CheckState.Unchecked:CheckState.Checked;
				clbOutput.Items[2].CheckState = (c.AlarmDependency & ((ulong)2 << index*3))==0?CheckState.Unchecked:CheckState.Checked;
				clbOutput.Items[3].CheckState = (c.AlarmDependency & ((ulong)4 << index*3))==0?CheckState.Unchecked:CheckState.Checked;
			}
			clbOutput.Items[0].CheckState = CheckState.Unchecked;
			clbOutput.Items[4].CheckState = CheckState.Unchecked;

			// Items 0 and 4 mirror the entry's single bit in AlarmSig and AlarmAction.
			clbOutput.Items[0].CheckState = (c.AlarmSig & (1 << index))==0?CheckState.Unchecked:CheckState.Checked;
			clbOutput.Items[4].CheckState = (c.AlarmAction & (1 << index))==0?CheckState.Unchecked:CheckState.Checked;
		}

		/// <summary>
		/// Converts a raw angle (value/300 radians) to the PF display form; for v = 300, cos mode
		/// gives 0.54, tg mode gives 1.56 and fi mode gives 57.3 degrees. In cos mode a negative
		/// angle returns the cosine with a minus sign, keeping the sign visible. Any other mode
		/// returns 0.
		/// </summary>
		public decimal GetPFvalue(short v)
		{
			float d = v/300.0f; // radians
			switch (PFCbasic.ec)
			{
				case Novar2500ConfigPanelPFCcontrol.eCos.cos:
					if (d>=0)
						return (decimal)Math.Round(Math.Cos(d),2);
					else
						return -(decimal)Math.Round(Math.Cos(-d),2);
				

				case Novar2500ConfigPanelPFCcontrol.eCos.tg:
						return (decimal)Math.Round(Math.Tan(d),2);
				

				case Novar2500ConfigPanelPFCcontrol.eCos.fi:
					return (decimal)Math.Round(d/(float)Math.PI*180,1);
				
			}
			return 0;
		}

		/// <summary>
		/// Inverse of GetPFvalue: the input is rounded to two decimals, turned back into radians
		/// and scaled by 300, with the cast truncating toward zero; cos 0.54 gives acos 1.0005 rad,
		/// so 300.
		/// </summary>
		public short SetPFvalue(decimal v2)
		{
			double v = Math.Round((double)v2,2);
			switch (PFCbasic.ec)
			{
				case Novar2500ConfigPanelPFCcontrol.eCos.cos:
					if (v>=0)
						return (short)(Math.Acos(v)*300);
					else
						return (short)(-Math.Acos(-v)*300);
				

				case Novar2500ConfigPanelPFCcontrol.eCos.tg:
						return (short)(Math.Atan(v)*300);
				

				case Novar2500ConfigPanelPFCcontrol.eCos.fi:
					return (short)((v*(float)Math.PI/180)*300);
				
			}
			return 0;
		}

		/// <summary>
		/// Delay code 0, or any code above 16, shows the entry's default delay: 20 ms for entries 0
		/// and 14, 1 s for the listed entries and 0.2 s for the rest. Codes 1 to 16 map to fixed
		/// times.
		/// </summary>
		string GetTimeText(int index, NovPCType c)
		{
			switch (c.AlarmDelay[index])
			{
				case 0:
				default:
					switch (index)
					{
						case 0:
						case 14:
							return "20 ms";
						case 5:
						case 6:
						case 7:
						case 9:
						case 12:
						case 13:
						case 15:
						case 17:
						case 18:
							return "1 s";
						default: return "0.2 s";
					}
				case 1:  return "5 s";
				case 2:  return "10 s";
				case 3:  return "15 s";
				case 4:  return "20 s";
				case 5:  return "30 s";
				case 6:  return "45 s";
				case 7:  return "1 m";
				case 8:  return "1.5 m";
				case 9:  return "2 m";
				case 10: return "3 m";
				case 11: return "4 m";
				case 12: return "5 m";
				case 13: return "7 m";
				case 14: return "10 m";
				case 15: return "15 m";
				case 16: return "20 m";
			}
		}


		/// <summary>
		/// First clears this entry's bits in all three masks, then sets only those whose items are
		/// checked, so bits of other entries are left untouched.
		/// </summary>
		public void GetValue(int index, NovPCType c) // from controls to structures
		{
			c.AlarmSig &= (uint)(~(1 << index));
			c.AlarmAction &= (uint)(~(1 << index));
			c.AlarmDependency &= unchecked(~((ulong)7 << (index * 3)));
			if (clbOutput.Items[1].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)1 << (index * 3));
			if (clbOutput.Items[2].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)2 << (index * 3));
			if (clbOutput.Items[3].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)4 <<(index * 3));
			if (clbOutput.Items[0].CheckState == CheckState.Checked)
				c.AlarmSig |= (uint)(1 << index);
			if (clbOutput.Items[4].CheckState == CheckState.Checked)
				c.AlarmAction |= (uint)(1 << index);
		}

		/// <summary>
		/// Shared by all three buttons. The setup dialog receives this control through AI and is
		/// shown modally. Afterwards the checked list is written into c for this entry, and
		/// SetValue redraws the row from c so changes made in the dialog appear.
		/// </summary>
		private void bTime_Click(object sender, EventArgs e)
		{
			Novar2500AlarmItemSetup f = new Novar2500AlarmItemSetup();
			Form ff = this.FindForm();
			f.AI = this;
			f.SetValues();
			f.Location = new Point(ff.Location.X, ff.Location.Y);
			f.StartPosition = FormStartPosition.CenterParent;
			f.ShowDialog();

			c.AlarmSig &= (uint)(~(1 << index));
			c.AlarmAction &= (uint)(~(1 << index));
			c.AlarmDependency &= unchecked(~((ulong)7 << (index * 3)));
			if (clbOutput.Items[1].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)1 << (index * 3));
			if (clbOutput.Items[2].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)2 << (index * 3));
			if (clbOutput.Items[3].CheckState == CheckState.Checked)
				c.AlarmDependency |= ((ulong)4 <<(index * 3));
			if (clbOutput.Items[0].CheckState == CheckState.Checked)
				c.AlarmSig |= (uint)(1 << index);
			if (clbOutput.Items[4].CheckState == CheckState.Checked)
				c.AlarmAction |= (uint)(1 << index);
			SetValue(index, c, TU, TI, NOVAR_Outputs, PFCbasic);
		}

		private void clbOutput_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			// Returns early until SetValue has supplied a configuration.
			if (c == null) return;
			// Buttons are usable only when the entry signals or acts (item 0 or item 4), and never
			// when their Tag is set.
			bool b = (clbOutput.Items[0].CheckState == CheckState.Checked) | (clbOutput.Items[4].CheckState == CheckState.Checked);
			bLimit.Enabled = b & (bLimit.Tag == null);
			bControl.Enabled = b & (bControl.Tag == null);
			bTime.Enabled = b & (bTime.Tag == null);

			CheckAR();
		}

		/// <summary>
		/// Enables the dependency items 1 to 3 only when item 0 is checked and the version is above
		/// 0. The number of items enabled follows PFCoutput.Alarms; a value of 2 enables items 1
		/// and 2.
		/// </summary>
		public void CheckAR()
		{
			if (c == null) return;
			if (PFCbasic == null) return;
			
			bool b = (clbOutput.Items[0].CheckState == CheckState.Checked) & c.version > 0;
			clbOutput.Items[1].Enabled = b & (PFCbasic.PFCoutput.Alarms > 0);
			clbOutput.Items[2].Enabled = b & (PFCbasic.PFCoutput.Alarms > 1);
			clbOutput.Items[3].Enabled = b & (PFCbasic.PFCoutput.Alarms > 2);
		}
	}
}
