/*
 * Lets the user build a list of scatter plots from three axis lists and two colour editors, and
 * remembers the choice. The X and Y lists hold the quantities; the Z list holds the four ZAxType
 * modes followed by the same quantities. Add is the single gate every new plot passes through. On
 * open, saved colours are read before LoadPlots restores saved plots by matching their
 * language-independent strings against the current list items. On OK, Scatters is filled and the
 * colours and plot list are written under the "ScatterPlot" registry key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ScatterPlot
{
	public class SettingForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Holds the accepted plots in list order; it is null until OK is clicked.
		/// </summary>
		public List<ScatterArch> Scatters;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ListBoxControl lbX;
		private DevExpress.XtraEditors.ListBoxControl lbScatterPlots;
		private DevExpress.XtraEditors.LabelControl lcScatterGraphs;
		private DevExpress.XtraEditors.ListBoxControl lbY;
		private DevExpress.XtraEditors.SimpleButton btnMove;
		private DevExpress.XtraEditors.LabelControl lcXax;
		private DevExpress.XtraEditors.LabelControl lcYax;
		private DevExpress.XtraEditors.SimpleButton btnClear;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.ListBoxControl lbZ;
		private DevExpress.XtraEditors.LabelControl lcZax;
		private DevExpress.XtraEditors.ColorEdit ceFrom;
		private DevExpress.XtraEditors.ColorEdit ceTo;
		private DevExpress.XtraEditors.LabelControl lcFrom;
		private DevExpress.XtraEditors.LabelControl lcTo;
		private DevExpress.XtraEditors.SimpleButton btnCombine;
		private DevExpress.Utils.ToolTipController ttc;

		/// <summary>
		/// Replaces the designer captions with resource strings. The axis letter is passed as the
		/// argument to the Num0Axis format.
		/// </summary>
		private void Translate()
		{
			Text = Resources.GlobalTR.ScatterPlotSetting;
			btnCancel.Text = Resources.GlobalTR.Cancel;
			btnClear.Text = Resources.GlobalTR.Clear;
			btnCombine.Text = Resources.GlobalTR.Combine;
			btnOK.Text = Resources.GlobalTR.OK;
			lcFrom.Text = Resources.GlobalTR.From + ":";
			lcScatterGraphs.Text = Resources.GlobalTR.ScatterPlots + ":";
			lcTo.Text = Resources.GlobalTR.To + ":";
			lcXax.Text = string.Format(Resources.GlobalTR.Num0Axis, "X");
			lcYax.Text = string.Format(Resources.GlobalTR.Num0Axis, "Y");
			lcZax.Text = string.Format(Resources.GlobalTR.Num0Axis, "Z") + " (" + Resources.GlobalTR.Color + ")";
		}

		/// <summary>
		/// Written to only when LoadPlots fails.
		/// </summary>
		protected static readonly log4net.ILog log =
		log4net.LogManager.GetLogger
		  (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Colours go to and from the registry as invariant strings. ScatterArch.ToStringUni uses
		/// the same form, so saved plot colours parse back through this converter.
		/// </summary>
		System.Drawing.ColorConverter cc = new System.Drawing.ColorConverter();
		public SettingForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the localised texts replace the designer texts.
			Translate();
			QUADETOR.GUILib.GuiHelper.AddMinimizeParent(this);
		}

		/// <summary>
		/// With a null or empty list the axis lists stay empty, nothing is restored and OK stays
		/// disabled.
		/// </summary>
		public SettingForm(List<ArchProp> Props)
			: this()
		{
			if (Props != null && Props.Count > 0)
			{
				// All three lists get the same ArchProp objects. Because of that, Add can tell by
				// reference when X and Y name the same entry.
				ArchProp[] arr = Props.ToArray();
				lbX.Items.AddRange(arr);
				lbY.Items.AddRange(arr);
				// Z index 0 must stay the constant entry; lbZ_SelectedIndexChanged relies on that
				// position.
				lbZ.Items.Add(ZAxType.Konstanta);
				lbZ.Items.Add(ZAxType.Time);
				lbZ.Items.Add(ZAxType.TimeOfDay);
				lbZ.Items.Add(ZAxType.TimeOfWeek);
				lbZ.Items.AddRange(arr);
				// X and Y both start on the first quantity, so pressing the move button straight
				// away shows the "must differ" hint.
				lbX.SelectedIndex = 0;
				lbY.SelectedIndex = 0;
				lbZ.SelectedIndex = 0;
				ceFrom.Color = LoadColorFromReg("FromColor", Color.Blue);
				ceTo.Color = LoadColorFromReg("ToColor", Color.Red);
				LoadPlots();
			}
		}

		/// <summary>
		/// The try covers the whole loop. An exception logs once and stops restoring the remaining
		/// entries, while plots already added stay listed.
		/// </summary>
		public void LoadPlots()
		{
			try
			{
				// Each stored entry reads "X x Y x Z", optionally followed by " x From" and " x
				// To" colours.
				string[] sa = QUADETOR.Lib.RegENVIS.Read("ScatterPlot", "Plots", (string[])null);
				if (sa == null || sa.Length == 0) return;
				// These arrays match the list items index for index, so a found index maps
				// straight back to the list item.
				string[] propsX = GetItemsStrUni(lbX);
				string[] propsY = GetItemsStrUni(lbY);
				string[] propsZ = GetItemsStrUni(lbZ);
				string[] sa2;
				foreach(string s in sa)
				{
					// For example, "3:A x 3:B x TimeOfDay" splits into three parts with no
					// colours, so both colours come from the editors.
					sa2 = s.Split(new string[] { " x " }, StringSplitOptions.None);
					if (sa2.Length >= 3)
					{
						// Entries naming a quantity no longer offered are skipped silently.
						int idxX = Array.IndexOf(propsX, sa2[0]);
						if(idxX >= 0)
						{
							int idxY = Array.IndexOf(propsY, sa2[1]);
							if (idxY >= 0)
							{
								int idxZ = Array.IndexOf(propsZ, sa2[2]);
								if (idxZ >= 0)
								{
									// Missing or unparsable colours fall back to the current
									// editor colours, so the saved colours must be loaded before
									// this runs.
									Color c1 = (sa2.Length > 3 ? ColorFromString(sa2[3], ceFrom.Color) : ceFrom.Color);
									Color c2 = (sa2.Length > 4 ? ColorFromString(sa2[4], ceTo.Color) : ceTo.Color);
									// No hints here, so rejected or duplicate saved entries are
									// dropped quietly.
									Add(lbX.Items[idxX], lbY.Items[idxY], lbZ.Items[idxZ], c1, c2, false);
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				log.Error("Can't load Plots", ex);
			}
		}

		/// <summary>
		/// Builds one key per list item: the enum name for a ZAxType, or the arch number and
		/// property name for an ArchProp. Any other item leaves a null slot, which never matches a
		/// saved key.
		/// </summary>
		private string[] GetItemsStrUni(ListBoxControl list)
		{
			int n = list.Items.Count;
			string[] arr = new string[n];
			object o;
			for (int i = 0; i < n; i++)
			{
				o = list.Items[i];
				if (o is ZAxType)
					arr[i] = (o as ZAxType).zax.ToString();
				else if (o is ArchProp) arr[i] = (o as ArchProp).ToStringUni();
			}
			return arr;
		}

		private void SaveColorToReg(string name, Color c)
		{
			QUADETOR.Lib.RegENVIS.writeString("ScatterPlot", name, cc.ConvertToInvariantString(c));
		}

		private Color LoadColorFromReg(string name, Color defColor)
		{
			try
			{
				// Colours are stored as invariant strings; an unreadable value yields the default.
				string Xml = QUADETOR.Lib.RegENVIS.Read("ScatterPlot", name, cc.ConvertToInvariantString(defColor));
				return (Color)cc.ConvertFromInvariantString(Xml);
			}
			catch
			{
				;
			}
			return defColor;
		}

		/// <summary>
		/// Returns defColor when Val cannot be parsed as a colour.
		/// </summary>
		private Color ColorFromString(string Val, Color defColor)
		{
			try
			{
				return (Color)cc.ConvertFromInvariantString(Val);
			}
			catch
			{
				;
			}
			return defColor;
		}

		private void SettingForm_Resize(object sender, EventArgs e)
		{
			Size clSize = this.ClientSize;
			// Width left after both side margins and the move button; the plot list takes half and
			// the three axis lists share the rest. With client width 798 and a 30 px button, w =
			// 720, giving 360 for the plot list and 120 for each axis list.
			int w = clSize.Width - 24 - btnMove.Width - 24;
			lbScatterPlots.Width = w / 2;
			// The +5, +3 and +1 spread the rounding remainder over the three lists, left first.
			lbX.Width = (w + 5) / 6;
			lbY.Width = (w + 3) / 6;
			lbZ.Width = (w + 1) / 6;
			// Lays the controls out left to right with 6 px gaps, starting from lbX, which keeps
			// its designer position.
			lbY.Left = lbX.Right + 6;
			lbZ.Left = lbY.Right + 6;
			btnMove.Left = lbZ.Right + 6;
			lbScatterPlots.Left = btnMove.Right + 6;
			lcYax.Left = lbY.Left;
			lcZax.Left = lbZ.Left;
			lcScatterGraphs.Left = lbScatterPlots.Left;
			btnClear.Left = lbScatterPlots.Left;
			lcFrom.Left = lbY.Left;
			ceFrom.Left = lbY.Left;
			lcTo.Left = lbZ.Left;
			ceTo.Left = lbZ.Left;
			ceFrom.Width = lbY.Width;
			ceTo.Width = lbZ.Width;
			btnCombine.Left = btnClear.Right + 6;
			// Centres the move button vertically beside the X list.
			btnMove.Top = (lbX.Height - btnMove.Height) / 2 + lbX.Top;
		}

		private void btnMove_Click(object sender, EventArgs e)
		{
			// When a list has no selection, SelectedItem is null and Add returns without a hint.
			Add(lbX.SelectedItem, lbY.SelectedItem, lbZ.SelectedItem, ceFrom.Color, ceTo.Color, true);
		}

		/// <summary>
		/// X and Y must both be quantities of the same arch and must differ. Z may be a time mode
		/// or a quantity.
		/// </summary>
		private void Add(object X, object Y, object Z, Color From, Color To, bool ShowHint)
		{
			ArchProp xProp = X as ArchProp;
			ArchProp yArch = Y as ArchProp;
			// Pairs across different archives are dropped without a hint even when ShowHint is
			// set, as is a non-quantity X or Y.
			if (xProp == null || yArch == null || xProp.arch != yArch.arch) return;
			if (xProp == yArch)
			{
				if (ShowHint) ttc.ShowHint(Resources.GlobalTR.QuantitiesXAndYMustBeDifferent);
				return;
			}
			ScatterArch arch = new ScatterArch(xProp, yArch, Z, From, To);
			// A plot equal to one already listed is not added twice.
			if (lbScatterPlots.Items.Contains(arch))
			{
				if (ShowHint) ttc.ShowHint(Resources.GlobalTR.SameScatterPlotAlreadyExists);
			}
			else
				lbScatterPlots.Items.Add(arch);
			// OK is enabled only while at least one plot is listed.
			btnOK.Enabled = lbScatterPlots.ItemCount > 0;
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			lbScatterPlots.Items.Clear();
			btnOK.Enabled = lbScatterPlots.ItemCount > 0;
		}

		private void lbScatterPlots_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key removes the selected plot.
			if ((e.KeyCode == Keys.Delete) && (lbScatterPlots.SelectedIndex >= 0))
			{
				lbScatterPlots.Items.RemoveAt(lbScatterPlots.SelectedIndex);
				btnOK.Enabled = lbScatterPlots.ItemCount > 0;
			}
		}

		/// <summary>
		/// btnOK carries DialogResult.OK, so the dialog closes after this handler runs.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// Scatters is filled only here, so it stays unset after Cancel.
			Scatters = new List<ScatterArch>();
			foreach (object o in lbScatterPlots.Items)
			{
				if (o is ScatterArch)
					Scatters.Add(o as ScatterArch);
			}
			SaveColorToReg("FromColor", ceFrom.Color);
			SaveColorToReg("ToColor", ceTo.Color);
			int n = lbScatterPlots.Items.Count;
			string[] Arr = new string[n];
			ScatterArch el;
			for (int i = 0; i < n; i++)
			{
				el = lbScatterPlots.Items[i] as ScatterArch;
				// Non-plot items leave a null slot in the saved array.
				if (el != null) Arr[i] = el.ToStringUni();
			}
			// LoadPlots reads this array back on the next open.
			QUADETOR.Lib.RegENVIS.writeStringArray("ScatterPlot", "Plots", Arr);
		}

		/// <summary>
		/// Index 0 is ZAxType.Konstanta, placed there by the constructor.
		/// </summary>
		private void lbZ_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A constant colour uses only the From colour.
			bool usesToColour = lbZ.SelectedIndex != 0;
			ceTo.Enabled = usesToColour;
		}

		/// <summary>
		/// Draws each plot row itself: background, then colour swatches at the right edge, then the
		/// text from the left.
		/// </summary>
		private void lbScatterPlots_DrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			e.Appearance.DrawBackground(e.Cache, e.Bounds);
			ScatterArch A = e.Item as ScatterArch;
			if (A == null) return;
			Rectangle Bnd = e.Bounds;
			// A constant plot shows one 20 px swatch; a graded plot shows From and To as two 10 px
			// swatches.
			if(A.Type == ZAxType.Konstanta)
				e.Graphics.FillRectangle(new SolidBrush(A.From), new Rectangle(Bnd.Right - 21, Bnd.Top + 1, 20, Bnd.Height - 2));
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(A.From), new Rectangle(Bnd.Right - 22, Bnd.Top + 1, 10, Bnd.Height - 2));
				e.Graphics.FillRectangle(new SolidBrush(A.To), new Rectangle(Bnd.Right - 11, Bnd.Top + 1, 10, Bnd.Height - 2));
			}
			e.Appearance.DrawString(e.Cache, e.Item.ToString(), new Rectangle(Bnd.Left + 3, Bnd.Top, Bnd.Width - 3, Bnd.Height));
			e.Handled = true;
		}

		/// <summary>
		/// The designer hides this button. With n quantities it tries n·n·(n+4) triples; for 3
		/// quantities that is 63 calls, and only distinct-X-and-Y pairs from one archive are kept.
		/// </summary>
		private void btnCombine_Click(object sender, EventArgs e)
		{
			Color From = ceFrom.Color;
			Color To = ceTo.Color;
			// Tries every X, Y and Z combination; Add drops invalid and duplicate ones. Suspending
			// updates avoids a repaint per added item.
			lbScatterPlots.BeginUpdate();
			foreach (object X in lbX.Items)
				foreach (object Y in lbY.Items)
					foreach (object Z in lbZ.Items)
						Add(X, Y, Z, From, To, false);
			lbScatterPlots.EndUpdate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Its 798 px client width and 30 px move button give the widths traced in
		/// SettingForm_Resize. OK starts disabled, and the event handlers used above are hooked
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbX = new DevExpress.XtraEditors.ListBoxControl();
			this.lbScatterPlots = new DevExpress.XtraEditors.ListBoxControl();
			this.lcScatterGraphs = new DevExpress.XtraEditors.LabelControl();
			this.lbY = new DevExpress.XtraEditors.ListBoxControl();
			this.btnMove = new DevExpress.XtraEditors.SimpleButton();
			this.ttc = new DevExpress.Utils.ToolTipController(this.components);
			this.lcXax = new DevExpress.XtraEditors.LabelControl();
			this.lcYax = new DevExpress.XtraEditors.LabelControl();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.lbZ = new DevExpress.XtraEditors.ListBoxControl();
			this.lcZax = new DevExpress.XtraEditors.LabelControl();
			this.ceFrom = new DevExpress.XtraEditors.ColorEdit();
			this.ceTo = new DevExpress.XtraEditors.ColorEdit();
			this.lcFrom = new DevExpress.XtraEditors.LabelControl();
			this.lcTo = new DevExpress.XtraEditors.LabelControl();
			this.btnCombine = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.lbX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbScatterPlots)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lbX
			// 
			this.lbX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lbX.Location = new System.Drawing.Point(12, 31);
			this.lbX.Name = "lbX";
			this.lbX.Size = new System.Drawing.Size(120, 314);
			this.lbX.TabIndex = 0;
			// 
			// lbScatterPlots
			// 
			this.lbScatterPlots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lbScatterPlots.Location = new System.Drawing.Point(426, 31);
			this.lbScatterPlots.Name = "lbScatterPlots";
			this.lbScatterPlots.Size = new System.Drawing.Size(360, 314);
			this.lbScatterPlots.TabIndex = 4;
			this.lbScatterPlots.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbScatterPlots_DrawItem);
			this.lbScatterPlots.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbScatterPlots_KeyDown);
			// 
			// lcScatterGraphs
			// 
			this.lcScatterGraphs.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcScatterGraphs.Appearance.Options.UseFont = true;
			this.lcScatterGraphs.Location = new System.Drawing.Point(426, 12);
			this.lcScatterGraphs.Name = "lcScatterGraphs";
			this.lcScatterGraphs.Size = new System.Drawing.Size(76, 13);
			this.lcScatterGraphs.TabIndex = 0;
			this.lcScatterGraphs.Text = "Scatter Plots:";
			// 
			// lbY
			// 
			this.lbY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lbY.Location = new System.Drawing.Point(138, 31);
			this.lbY.Name = "lbY";
			this.lbY.Size = new System.Drawing.Size(120, 314);
			this.lbY.TabIndex = 1;
			// 
			// btnMove
			// 
			this.btnMove.Location = new System.Drawing.Point(390, 176);
			this.btnMove.Name = "btnMove";
			this.btnMove.Size = new System.Drawing.Size(30, 23);
			this.btnMove.TabIndex = 3;
			this.btnMove.Text = "=>";
			this.btnMove.ToolTipController = this.ttc;
			this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
			// 
			// ttc
			// 
			this.ttc.AutoPopDelay = 3500;
			// 
			// lcXax
			// 
			this.lcXax.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXax.Appearance.Options.UseFont = true;
			this.lcXax.Location = new System.Drawing.Point(12, 12);
			this.lcXax.Name = "lcXax";
			this.lcXax.Size = new System.Drawing.Size(33, 13);
			this.lcXax.TabIndex = 0;
			this.lcXax.Text = "X axis";
			// 
			// lcYax
			// 
			this.lcYax.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcYax.Appearance.Options.UseFont = true;
			this.lcYax.Location = new System.Drawing.Point(138, 12);
			this.lcYax.Name = "lcYax";
			this.lcYax.Size = new System.Drawing.Size(33, 13);
			this.lcYax.TabIndex = 0;
			this.lcYax.Text = "Y axis";
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClear.Location = new System.Drawing.Point(426, 351);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 23);
			this.btnClear.TabIndex = 8;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(12, 351);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(711, 351);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lbZ
			// 
			this.lbZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lbZ.Location = new System.Drawing.Point(264, 31);
			this.lbZ.Name = "lbZ";
			this.lbZ.Size = new System.Drawing.Size(120, 314);
			this.lbZ.TabIndex = 2;
			this.lbZ.SelectedIndexChanged += new System.EventHandler(this.lbZ_SelectedIndexChanged);
			// 
			// lcZax
			// 
			this.lcZax.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcZax.Appearance.Options.UseFont = true;
			this.lcZax.Location = new System.Drawing.Point(264, 12);
			this.lcZax.Name = "lcZax";
			this.lcZax.Size = new System.Drawing.Size(75, 13);
			this.lcZax.TabIndex = 8;
			this.lcZax.Text = "Z axis (Color)";
			// 
			// ceFrom
			// 
			this.ceFrom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ceFrom.EditValue = System.Drawing.Color.Blue;
			this.ceFrom.Location = new System.Drawing.Point(139, 361);
			this.ceFrom.Name = "ceFrom";
			this.ceFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ceFrom.Size = new System.Drawing.Size(119, 20);
			this.ceFrom.TabIndex = 6;
			// 
			// ceTo
			// 
			this.ceTo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ceTo.EditValue = System.Drawing.Color.Red;
			this.ceTo.Location = new System.Drawing.Point(264, 361);
			this.ceTo.Name = "ceTo";
			this.ceTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ceTo.Size = new System.Drawing.Size(120, 20);
			this.ceTo.TabIndex = 7;
			// 
			// lcFrom
			// 
			this.lcFrom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.lcFrom.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcFrom.Appearance.Options.UseFont = true;
			this.lcFrom.Location = new System.Drawing.Point(139, 347);
			this.lcFrom.Name = "lcFrom";
			this.lcFrom.Size = new System.Drawing.Size(32, 13);
			this.lcFrom.TabIndex = 11;
			this.lcFrom.Text = "From:";
			// 
			// lcTo
			// 
			this.lcTo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.lcTo.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcTo.Appearance.Options.UseFont = true;
			this.lcTo.Location = new System.Drawing.Point(264, 347);
			this.lcTo.Name = "lcTo";
			this.lcTo.Size = new System.Drawing.Size(17, 13);
			this.lcTo.TabIndex = 12;
			this.lcTo.Text = "To:";
			// 
			// btnCombine
			// 
			this.btnCombine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCombine.Location = new System.Drawing.Point(507, 351);
			this.btnCombine.Name = "btnCombine";
			this.btnCombine.Size = new System.Drawing.Size(75, 23);
			this.btnCombine.TabIndex = 9;
			this.btnCombine.Text = "Combine";
			this.btnCombine.Visible = false;
			this.btnCombine.Click += new System.EventHandler(this.btnCombine_Click);
			// 
			// SettingForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(798, 386);
			this.Controls.Add(this.btnCombine);
			this.Controls.Add(this.lcTo);
			this.Controls.Add(this.lcFrom);
			this.Controls.Add(this.ceTo);
			this.Controls.Add(this.ceFrom);
			this.Controls.Add(this.lcZax);
			this.Controls.Add(this.lbZ);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lcYax);
			this.Controls.Add(this.lcXax);
			this.Controls.Add(this.btnMove);
			this.Controls.Add(this.lbY);
			this.Controls.Add(this.lcScatterGraphs);
			this.Controls.Add(this.lbScatterPlots);
			this.Controls.Add(this.lbX);
			this.IconOptions.ShowIcon = false;
			this.MinimumSize = new System.Drawing.Size(580, 300);
			this.Name = "SettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scatter Plot Setting";
			this.Resize += new System.EventHandler(this.SettingForm_Resize);
			((System.ComponentModel.ISupportInitialize)(this.lbX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbScatterPlots)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
