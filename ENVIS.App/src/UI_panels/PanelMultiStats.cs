/*
 * Computes box-plot statistics for the measurements of one archived record over a date range and
 * shows them as 27 charts, each inside its own nav-bar group. SetData stores the request and
 * starts the BackgroundWorker only while the panel is visible; otherwise, or while a run is busy,
 * it sets NeedRefresh so that the completion handler or VisibleChanged starts it later with the
 * stored record, range and archive. bw_DoWork reads the rows in its own session and feeds each
 * float property into a Stats object, aggregating rows first when the main form's interval enables
 * it. It then computes quartiles in parallel and returns the list. bw_RunWorkerCompleted adds the
 * points on the UI thread, adds scale breaks, and shows only the groups that received data.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;

using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.GUILib;
using ENVIS.Facade;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.Xpo;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

namespace ENVIS.App.UI_panels
{
	public partial class PanelMultiStats : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Set when a request arrives while the panel is hidden or a run is busy; cleared whenever
		/// a run is actually started.
		/// </summary>
		private bool NeedRefresh;
		/// <summary>
		/// Last requested record, range and archive, kept so that a deferred or restarted run uses
		/// the newest request.
		/// </summary>
		private SmpMeasNameDB record;
		private DateRange range;
		private byte arch;

		private void Translate()
		{
			lbl.Text = Resources.GlobalTR.AddTwoCursorsToGraphToShowStats;
		}

		/// <summary>
		/// Order matters: bw_DoWork takes charts[0] to charts[26] by position, so a new entry must
		/// be added in the same place in both.
		/// </summary>
		ChartControlUnit[] charts;
		/// <summary>
		/// c0 colours totals (3P, 3Q); c1 to c4 colour phases 1 to 4, and phase-to-phase quantities
		/// reuse c1 to c3.
		/// </summary>
		private Color c0 = Color.FromArgb(200, 200, 0);
		private Color c1 = Color.Red;
		private Color c2 = Color.Green;
		private Color c3 = Color.Blue;
		private Color c4 = Color.FromArgb(0, 200, 200);

		#region Constructor And Initiation
		/// <summary>
		/// The first five charts are rotated and have no prefix; the harmonic and supraharmonic
		/// charts pass a prefix that the crosshair header puts in front of the point argument.
		/// </summary>
		public PanelMultiStats()
		{
			InitializeComponent();
			Translate();
			// Layout stays suspended while the 27 groups are added, and is resumed once at the
			// end.
			navBarControl1.SuspendLayout();
			string sH = Resources.GlobalTR.Harmonics;
			string sS = Resources.GlobalTR.Supraharmonics;
			charts = new ChartControlUnit[]{ 
				AddBoxPlot(Resources.GlobalTR.Voltage, "V",true),
				AddBoxPlot(Resources.GlobalTR.Current_EL, "A", true),
				AddBoxPlot(Resources.GlobalTR.ActivePower, "W", true),
				AddBoxPlot(Resources.GlobalTR.ReactivePower, "var", true),
				AddBoxPlot(Resources.GlobalTR.Frequency, "Hz", true),
				AddBoxPlot(sH+" U1","V","U1h,"),
				AddBoxPlot(sH+" U2","V","U2h,"),
				AddBoxPlot(sH+" U3","V","U3h,"),
				AddBoxPlot(sH+" U4","V","U4h,"),
				AddBoxPlot(sS+" U1","V","U1sh,"),
				AddBoxPlot(sS+" U2","V","U2sh,"),
				AddBoxPlot(sS+" U3","V","U3sh,"),
				AddBoxPlot(sS+" U4","V","U4sh,"),
				AddBoxPlot(sH+" U12","V","U12h,"),
				AddBoxPlot(sH+" U23","V","U23h,"),
				AddBoxPlot(sH+" U31","V","U31h,"),
				AddBoxPlot(sS+" U12","V","U12sh,"),
				AddBoxPlot(sS+" U23","V","U23sh,"),
				AddBoxPlot(sS+" U31","V","U31sh,"),
				AddBoxPlot(sH+" I1","A","I1h,"),
				AddBoxPlot(sH+" I2","A","I2h,"),
				AddBoxPlot(sH+" I3","A","I3h,"),
				AddBoxPlot(sH+" I4","A","I4h,"),
				AddBoxPlot(sS+" I1","A","I1sh,"),
				AddBoxPlot(sS+" I2","A","I2sh,"),
				AddBoxPlot(sS+" I3","A","I3sh,"),
				AddBoxPlot(sS+" I4","A","I4sh,")
			};
			navBarControl1.ResumeLayout();
		}
		#endregion

		private MainForm mainForm;

		#region Constructor And Initiation
		/// <summary>
		/// bw_DoWork reads the aggregation interval from mainForm.
		/// </summary>
		public PanelMultiStats(MainForm mainForm) : this()
		{
			this.mainForm = mainForm;
		}
		#endregion

		/// <summary>
		/// A null record cancels any run and drops a pending refresh. A record that is not a
		/// uni-archive is ignored and leaves the previous request in place. Otherwise a busy worker
		/// is cancelled with NeedRefresh set, and bw_RunWorkerCompleted then restarts it with these
		/// stored values.
		/// </summary>
		public void SetData(DateRange range, SmpMeasNameDB rec, byte arch)
		{
			if (rec==null)
			{
				NeedRefresh = false;
				record = null;
				if (bw.IsBusy)
				{
					// A cancelled run returns without setting e.Result, so the completion handler
					// draws nothing and only hides the progress bar.
					bw.CancelAsync();
				}
			}
			else if (rec.identifyDB.IsUniArch)
			{
				record = rec;
				this.range = range;
				this.arch = arch;
				if (GridFunctions.IsVisible(this))
				{
					if (bw.IsBusy)
					{
						NeedRefresh = true;
						bw.CancelAsync();
					}
					else
					{
						NeedRefresh = false;
						bw.RunWorkerAsync( new object[] { record, range, arch });
					}
				}
				else
				{
					// A hidden panel only marks the request; PanelCursorsStats_VisibleChanged
					// starts the run when the panel is shown.
					NeedRefresh = true;
					if (bw.IsBusy)
					{
						bw.CancelAsync();
					}
				}
			}
		}

		private ChartControlUnit AddBoxPlot(string Caption, string Unit, bool rotated)
		{
			return AddBoxPlot(Caption, Unit, null, rotated);
		}

		/// <summary>
		/// Builds one chart with a single box-plot series and hosts it in a new nav-bar group. The
		/// group is hidden until results arrive, and its height of 250 is replaced for rotated
		/// charts when the points are drawn.
		/// </summary>
		private ChartControlUnit AddBoxPlot(string Caption, string Unit, string pref = null, bool rotated = false)
		{
			ChartControlUnit chc = new ChartControlUnit(Unit, pref)
				{
					Dock = DockStyle.Fill
				};

			Series series = new Series("", ViewType.BoxPlot);
			BoxPlotSeriesView seriesView = series.View as BoxPlotSeriesView;

			seriesView.BoxWidth = 0.8;
			seriesView.MeanMarkerSize = 20;
			seriesView.OutlierMarkerKind = MarkerKind.ThinCross;
			chc.Series.Add(series);

			XYDiagram ret = chc.Diagram as XYDiagram;
			ret.Rotated = rotated;

			ret.AxisY.WholeRange.AlwaysShowZeroLevel = false;
			ret.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
			ret.AxisY.ScaleBreakOptions.SizeInPixels = 2;
			ret.AxisY.ScaleBreakOptions.Style = ScaleBreakStyle.Straight;
			ret.AxisX.Tickmarks.MinorVisible = false;
			// On rotated charts the X axis is reversed together with the rotation.
			ret.AxisX.Reverse = rotated;
			ret.AxisX.Visibility = DevExpress.Utils.DefaultBoolean.True;

			NavBarGroupControlContainer group = new NavBarGroupControlContainer();
			navBarControl1.Controls.Add(group);
			group.Controls.Add(chc);

			NavGroupCollection groups = navBarControl1.Groups;

			NavBarGroup g = new NavBarGroup(Caption + " [" + Unit + "]");
			// The group name keeps the caption without the unit, so that
			// Ret_AxisVisualRangeChanged can rebuild the caption with a prefixed unit.
			g.Name = Caption;
			g.GroupStyle = NavBarGroupStyle.ControlContainer;
			g.GroupClientHeight = 250;
			g.ControlContainer = group;
			g.Expanded = true;
			g.Visible = false;
			groups.Add(g);

			return chc;
		}

		#region private class Stats
		/// <summary>
		/// Collects the finite values of one float property across the rows. Calc turns them into
		/// min, quartiles, median, max, mean and outliers. AddPoint then adds one coloured box to a
		/// point collection that other Stats instances also use.
		/// </summary>
		private class Stats
		{
			public readonly string Name;
			private PropertyDescEx prop;
			private List<float> data;
			private SeriesPointCollection points;
			private Color color;
			public float min, Q1, median, Q3, max, mean;
			public List<double> outliers;
			public string PName;
			public int Count;

			public Stats(string Name, SeriesPointCollection points, Color color)
			{
				this.Name = Name;
				this.points = points;
				this.color = color;
				data = new List<float>();
			}

			/// <summary>
			/// Binds the property to a row type. It returns false when the type has no such
			/// property or the property is not a float, and the caller then leaves this Stats out
			/// of the per-row list.
			/// </summary>
			public bool Set(Type t)
			{
				PropertyDescEx pn = PropertyDescEx.GetByName2(Name, t);
				if (pn == null || pn.GetReturnType() != typeof(float)) return false;
				prop = pn;
				return true;
			}

			public void Add(UniArchiveBase row)
			{
				float val = (float)prop.GetValue(row);
				// NaN and infinite values are skipped, so Count only counts finite values.
				if (QUADETORConvert.IsNaNorInfinity(val))
					return;
				data.Add(val);
			}

			/// <summary>
			/// Calc can run only once per instance, because it drops the collected list at the end.
			/// When there are no values it returns early: PName stays unset, and AddPoint adds
			/// nothing because Count is zero.
			/// </summary>
			public void Calc()
			{
				data.Sort();
				int cnt = data.Count;
				Count = cnt;
				if (cnt == 0)
					return;

				float f;
				if (cnt == 1)
				{
					f = data[0];
					min = f;
					Q1 = f;
					median = f;
					Q3 = f;
					max = f;
					mean = f;
					outliers = null;
				}
				else
				{
					// cnt becomes the last index, and each quartile is interpolated at last*p.
					// Example: for [1,2,3,4,5], last=4 gives Q1=data[1]=2, median=data[2]=3 and
					// Q3=data[3]=4. For [10,20], Q1=12.5, median=15 and Q3=17.5.
					cnt--;
					f = cnt / 4f;
					int i = (int)f;
					Q1 = data[i] + (f - i) * (data[i + 1] - data[i]);
					f = 3 * cnt / 4f;
					i = (int)f;
					Q3 = data[i] + (f - i) * (data[i + 1] - data[i]);

					f = cnt / 2f;
					i = (int)f;
					median = data[i] + (f - i) * (data[i + 1] - data[i]);

					// The whisker limits lie 1.5 times the interquartile range beyond the
					// quartiles. For [1,2,3,4,5] they are -1 and 7, so there are no outliers.
					float dif = Q3 - Q1;
					float ext1 = Q1 - 1.5f * dif;
					float ext2 = Q3 + 1.5f * dif;
					outliers = new List<double>();

					float val = 0;
					// At most 25 low values are checked. The loop always breaks when cnt is 24 or
					// less, because data[last] is at least Q1. For longer data, if the first 25
					// values all lie outside the limit, min becomes data[25] even if that value is
					// also outside.
					int cnt2 = cnt > 24 ? 24 : cnt;
					int x;
					for (x = 0; x <= cnt2; x++)
					{
						val = data[x];
						if (val >= ext1)
							break;
						else
							outliers.Add(val);
					}

					min = x > cnt2 ? data[x] : val;
					cnt2 = cnt > 24 ? cnt - 24 : 0;
					int y;
					// This mirrors the low side from the top: it checks at most 25 high values,
					// and if all of them lie outside the limit, max becomes data[last-25].
					for (y = cnt; y >= cnt2; y--)
					{
						val = data[y];
						if (val <= ext2)
							break;
						else
							outliers.Add(val);
					}
					max = y < cnt2 ? data[y] : val;

					// The mean is taken only over data[x..y], so the outliers that were recorded
					// are excluded from it.
					double sum = 0;
					for (int j = x; j <= y; j++)
					{
						sum += data[j];
					}
					mean = (float)(sum / (y - x + 1));
				}
				data = null;

				// The argument is the text after the last comma of the user name: a name ending
				// ",5" gives "5.", and one ending ",g10" stays "g10". Without a comma, or with a
				// trailing comma, the full name is used.
				PName = prop.GetUserName(false, false);
				int ind = PName.LastIndexOf(',');
				if (ind > 0 && ind < PName.Length - 1)
				{
					ind++;
					PName = (PName[ind] == 'g') ? PName.Substring(ind) : PName.Substring(ind) + ".";
				}
			}

			/// <summary>
			/// Must run on the UI thread, because it changes chart points. Each point is coloured
			/// on its own, since several quantities share one series.
			/// </summary>
			public void AddPoint()
			{
				if (Count > 0)
				{
					int ind;
					if (outliers == null || outliers.Count == 0)
					{
						ind = points.AddBoxPlotPoint(PName, min, Q1, median, Q3, max, mean);
					}
					else
					{
						ind = points.AddBoxPlotPoint(PName, min, Q1, median, Q3, max, mean, outliers.ToArray());
					}
					points[ind].Color = color;
				}
			}
		}
		#endregion

		#region Private class ChartControlUnit
		/// <summary>
		/// A chart that keeps its unit, its crosshair prefix and a multiplier. The axis-range
		/// handler sets the multiplier and the axis-label handler reads it.
		/// </summary>
		private class ChartControlUnit : ChartControl
		{
			public ChartControlUnit(string Unit, string pref)
			{
				this.Unit = Unit;
				this.mul = 1;
				this.pref = pref;
				this.CustomDrawCrosshair += new CustomDrawCrosshairEventHandler(Ret_CustomDrawCrosshair);
				this.CustomDrawAxisLabel += new CustomDrawAxisLabelEventHandler(Ret_CustomDrawAxisLabel);
				this.AxisVisualRangeChanged += new EventHandler<AxisRangeChangedEventArgs>(Ret_AxisVisualRangeChanged);
			}

			/// <summary>
			/// Takes the larger absolute value of the visible Y range. GetPrefixUnit then returns
			/// the prefixed unit for the caption and updates mul through ref.
			/// </summary>
			void Ret_AxisVisualRangeChanged(object sender, AxisRangeChangedEventArgs e)
			{
				AxisY ax = e.Axis as AxisY;
				if (ax != null)
				{
					double max = ax.VisualRange.MaxValueInternal;
					double min = (max < 0) ? -max : max;
					max = ax.VisualRange.MinValueInternal;
					if (max < 0)
						max = -max;
					if (max > min)
						min = max;

					NavBarGroup g = ((sender as ChartControlUnit).Parent as NavBarGroupControlContainer).OwnerGroup;
					g.Caption = g.Name + " [" + QUADETORConvert.GetPrefixUnit(Unit, (float)min, ref mul) + "]";
				}
			}

			void Ret_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
			{
				if (e.Item.Axis is AxisY)
				{
					// For example, if mul were 0.001, an axis value of 2300 would be labelled 2.3.
					e.Item.Text = (e.Item.AxisValueInternal * mul).ToString("0.#######");
				}
			}

			/// <summary>
			/// Rewrites only the first crosshair element. Values come in the order min, Q1, median,
			/// Q3, max, mean, so the average is v[5] even though it is listed before Q3.
			/// </summary>
			void Ret_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
			{
				if (e.CrosshairElementGroups.Count > 0 && e.CrosshairElementGroups[0].CrosshairElements.Count > 0)
				{
					CrosshairElement CE = e.CrosshairElementGroups[0].CrosshairElements[0];
					double[] v = CE.SeriesPoint.Values;
					string str = CE.SeriesPoint.Argument;
					if (pref != null)
					{
						if (str != null)
						{
							int l = str.Length - 1;
							// A trailing dot added by Stats.Calc is removed before the prefix is
							// added, so "5." on a chart with prefix "U1h," becomes "U1h,5". A lone
							// "." is kept.
							if (l > 0 && str[l] == '.') str = str.Remove(l);
						}
						str = pref + str;
					}
					e.CrosshairElementGroups[0].HeaderElement.Text = str;
					CE.LabelElement.Text = 
						Resources.GlobalTR.Minimum + ": \t" + ValToStr(v[0]) + "\r\n" +
						string.Format(Resources.GlobalTR.Quartile0, 1) + ": \t" + ValToStr(v[1]) + "\r\n" +
						Resources.GlobalTR.Median + ": \t" + ValToStr(v[2]) + "\r\n" +
						Resources.GlobalTR.Average + ": \t" + ValToStr(v[5]) + "\r\n" +
						string.Format(Resources.GlobalTR.Quartile0, 3) + ": \t" + ValToStr(v[3]) + "\r\n" +
						Resources.GlobalTR.Maximum + ": \t" + ValToStr(v[4]);
				}
			}

			/// <summary>
			/// Each value gets its own prefix, independent of the multiplier used by the axis.
			/// </summary>
			private string ValToStr(double val)
			{
				double mul = 1;
				string unit = QUADETORConvert.GetPrefixUnit(Unit, (float)val, ref mul);
				return QUADETORConvert.DoubleToString2(val * mul, GridFunctions.Digits) + ' ' + unit;
			}

			private string Unit, pref;
			private double mul;
		} 
		#endregion

		#region BackgroundWorker
		/// <summary>
		/// Runs on the worker thread. The argument order record, range, arch must match every
		/// RunWorkerAsync call. The session is disposed on every exit, including cancellation.
		/// </summary>
		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			IDataSource ds = MainForm.dataSource;
			using (IDisposable worker = ds.NewSession())
			{
				object[] args = e.Argument as object[];
				SmpMeasNameDB record = args[0] as SmpMeasNameDB;
				DateRange range = args[1] as DateRange;
				byte arch = (byte)args[2];
				ArchDescriptionDB arch_info = new ArchDescriptionDB(arch, record.identifyDB);

				List<Stats> stats = new List<Stats>();
				SeriesPointCollection pointsV = charts[0].Series[0].Points; //V
				SeriesPointCollection pointsI = charts[1].Series[0].Points;	//I
				SeriesPointCollection pointsP = charts[2].Series[0].Points; //P
				SeriesPointCollection pointsQ = charts[3].Series[0].Points; //Q
				SeriesPointCollection pointsF = charts[4].Series[0].Points; //F
				SeriesPointCollection pointsHU1 = charts[5].Series[0].Points; //Uh1
				SeriesPointCollection pointsHU2 = charts[6].Series[0].Points; //Uh2
				SeriesPointCollection pointsHU3 = charts[7].Series[0].Points; //Uh3
				SeriesPointCollection pointsHU4 = charts[8].Series[0].Points; //Uh4
				SeriesPointCollection pointsSU1 = charts[9].Series[0].Points; //Ush1
				SeriesPointCollection pointsSU2 = charts[10].Series[0].Points; //Ush2
				SeriesPointCollection pointsSU3 = charts[11].Series[0].Points; //Ush3
				SeriesPointCollection pointsSU4 = charts[12].Series[0].Points; //Ush4
				SeriesPointCollection pointsHU12 = charts[13].Series[0].Points; //Uh12
				SeriesPointCollection pointsHU23 = charts[14].Series[0].Points; //Uh23
				SeriesPointCollection pointsHU31 = charts[15].Series[0].Points; //Uh31
				SeriesPointCollection pointsSU12 = charts[16].Series[0].Points; //Ush12
				SeriesPointCollection pointsSU23 = charts[17].Series[0].Points; //Ush23
				SeriesPointCollection pointsSU31 = charts[18].Series[0].Points; //Ush31
				SeriesPointCollection pointsHI1 = charts[19].Series[0].Points; //Ih1
				SeriesPointCollection pointsHI2 = charts[20].Series[0].Points; //Ih2
				SeriesPointCollection pointsHI3 = charts[21].Series[0].Points; //Ih3
				SeriesPointCollection pointsHI4 = charts[22].Series[0].Points; //Ih4
				SeriesPointCollection pointsSI1 = charts[23].Series[0].Points; //Ish1
				SeriesPointCollection pointsSI2 = charts[24].Series[0].Points; //Ish2
				SeriesPointCollection pointsSI3 = charts[25].Series[0].Points; //Ish3
				SeriesPointCollection pointsSI4 = charts[26].Series[0].Points; //Ish4

				// Many Stats share one point collection, which gives one box per quantity in the
				// same chart. Names that a row type does not have are filtered out later by
				// Stats.Set.
				stats.Add(new Stats("U_avg_U1_C", pointsV, c1));
				stats.Add(new Stats("U_avg_U2_C", pointsV, c2));
				stats.Add(new Stats("U_avg_U3_C", pointsV, c3));
				stats.Add(new Stats("U_avg_U4_C", pointsV, c4));
				stats.Add(new Stats("U_avg_U12_C", pointsV, c1));
				stats.Add(new Stats("U_avg_U23_C", pointsV, c2));
				stats.Add(new Stats("U_avg_U31_C", pointsV, c3));
				stats.Add(new Stats("I_avg_I1_C", pointsI, c1));
				stats.Add(new Stats("I_avg_I2_C", pointsI, c2));
				stats.Add(new Stats("I_avg_I3_C", pointsI, c3));
				stats.Add(new Stats("I_avg_I4_C", pointsI, c4));
				stats.Add(new Stats("I_avg_IΔ1_C",pointsI, c1));
				stats.Add(new Stats("I_avg_IΔ2_C", pointsI, c2));
				stats.Add(new Stats("I_avg_IΔ3_C", pointsI, c3));
				stats.Add(new Stats("I_avg_IΔ4_C", pointsI, c4));
				stats.Add(new Stats("I_avg_IΔ5_C", pointsI, c1));
				stats.Add(new Stats("P_avg_3P_C", pointsP, c0));
				stats.Add(new Stats("P_avg_P1_C", pointsP, c1));
				stats.Add(new Stats("P_avg_P2_C", pointsP, c2));
				stats.Add(new Stats("P_avg_P3_C", pointsP, c3));
				stats.Add(new Stats("P_avg_P4_C", pointsP, c4));
				stats.Add(new Stats("P_avg_3P+_C", pointsP, c0));
				stats.Add(new Stats("P_avg_P1+_C", pointsP, c1));
				stats.Add(new Stats("P_avg_P2+_C", pointsP, c2));
				stats.Add(new Stats("P_avg_P3+_C", pointsP, c3));
				stats.Add(new Stats("P_avg_P4+_C", pointsP, c4));
				stats.Add(new Stats("P_avg_3P-_C", pointsP, c0));
				stats.Add(new Stats("P_avg_P1-_C", pointsP, c1));
				stats.Add(new Stats("P_avg_P2-_C", pointsP, c2));
				stats.Add(new Stats("P_avg_P3-_C", pointsP, c3));
				stats.Add(new Stats("P_avg_P4-_C", pointsP, c4));
				stats.Add(new Stats("Q_avg_3Q_C", pointsQ, c0));
				stats.Add(new Stats("Q_avg_Q1_C", pointsQ, c1));
				stats.Add(new Stats("Q_avg_Q2_C", pointsQ, c2));
				stats.Add(new Stats("Q_avg_Q3_C", pointsQ, c3));
				stats.Add(new Stats("Q_avg_Q4_C", pointsQ, c4));
				stats.Add(new Stats("Q_avg_3Q+_C", pointsQ, c0));
				stats.Add(new Stats("Q_avg_Q1+_C", pointsQ, c1));
				stats.Add(new Stats("Q_avg_Q2+_C", pointsQ, c2));
				stats.Add(new Stats("Q_avg_Q3+_C", pointsQ, c3));
				stats.Add(new Stats("Q_avg_Q4+_C", pointsQ, c4));
				stats.Add(new Stats("Q_avg_3Q-_C", pointsQ, c0));
				stats.Add(new Stats("Q_avg_Q1-_C", pointsQ, c1));
				stats.Add(new Stats("Q_avg_Q2-_C", pointsQ, c2));
				stats.Add(new Stats("Q_avg_Q3-_C", pointsQ, c3));
				stats.Add(new Stats("Q_avg_Q4-_C", pointsQ, c4));
				stats.Add(new Stats("f_avg_f10s_C", pointsF, c4));
				stats.Add(new Stats("f_avg_f_C", pointsF, c4));

				for (int h = 1; h <= 128; h++)
				{
					stats.Add(new Stats("Harmonics/Uh_U1_h," + h + "_C", pointsHU1, c1));
					stats.Add(new Stats("Harmonics/Uh_U2_h," + h + "_C", pointsHU2, c2));
					stats.Add(new Stats("Harmonics/Uh_U3_h," + h + "_C", pointsHU3, c3));
					stats.Add(new Stats("Harmonics/Uh_U4_h," + h + "_C", pointsHU4, c4));
					stats.Add(new Stats("Harmonics/Uh_U12_h," + h + "_C", pointsHU12, c1));
					stats.Add(new Stats("Harmonics/Uh_U23_h," + h + "_C", pointsHU23, c2));
					stats.Add(new Stats("Harmonics/Uh_U31_h," + h + "_C", pointsHU31, c3));
				}
				for (int g = 10; g < 45; g++)
				{
					stats.Add(new Stats("Sharm9/Ush_U1_sh,g" + g + "_C", pointsSU1, c1));
					stats.Add(new Stats("Sharm9/Ush_U2_sh,g" + g + "_C", pointsSU2, c2));
					stats.Add(new Stats("Sharm9/Ush_U3_sh,g" + g + "_C", pointsSU3, c3));
					stats.Add(new Stats("Sharm9/Ush_U4_sh,g" + g + "_C", pointsSU4, c4));
					stats.Add(new Stats("Sharm9/Ush_U12_sh,g" + g + "_C", pointsSU12, c1));
					stats.Add(new Stats("Sharm9/Ush_U23_sh,g" + g + "_C", pointsSU23, c2));
					stats.Add(new Stats("Sharm9/Ush_U31_sh,g" + g + "_C", pointsSU31, c3));
				}
				for (int h = 1; h <= 128; h++)
				{
					stats.Add(new Stats("Harmonics/Ih_I1_h," + h + "_C", pointsHI1, c1));
					stats.Add(new Stats("Harmonics/Ih_I2_h," + h + "_C", pointsHI2, c2));
					stats.Add(new Stats("Harmonics/Ih_I3_h," + h + "_C", pointsHI3, c3));
					stats.Add(new Stats("Harmonics/Ih_I4_h," + h + "_C", pointsHI4, c4));
				}
				for (int g = 10; g < 45; g++)
				{
					stats.Add(new Stats("Sharm9/Ish_I1_sh,g" + g + "_C", pointsSI1, c1));
					stats.Add(new Stats("Sharm9/Ish_I2_sh,g" + g + "_C", pointsSI2, c2));
					stats.Add(new Stats("Sharm9/Ish_I3_sh,g" + g + "_C", pointsSI3, c3));
					stats.Add(new Stats("Sharm9/Ish_I4_sh,g" + g + "_C", pointsSI4, c4));
				}

				// statsRow holds only the Stats bound to the current row type, so it is rebuilt
				// whenever the type changes.
				var statsRow = new List<Stats>();
				Type TPrev = null;
				int cntRows = 0, cnt = 0, cntr = 0, cntStats = stats.Count;
				uint prPeriod = 0;
				DateTime prev = DateTime.Now;
				var limit = new TimeSpan(0, 0, 0, 0, 100);
				bool realValues = false;
				IntervalSetting interval = mainForm.Interval;
				uint aggInMS = 0;
				UniAgregate aggregate = null;

				using (RowCollection rc = ds.GetRows(record, arch_info, range, worker, 0, false, true, true))
				{
					var sess = DBDataSource.GetSessionFromDS(worker);
					bool aggregatedRows = rc is VirtualRowCollection;
					var names = stats.Select(x => x.Name).ToList();
					// Without enabled aggregation, aggInMS stays 0, so realValues is never true
					// and the null aggregate is never used.
					if (interval != null && interval.AggEnabled)
					{
						aggInMS = interval.Aggregation*1000;
						aggregate = UniAgregate.Create(record, aggInMS, interval.AggRoundTime, interval.AggSync, 
							interval.AggAverage, aggregatedRows ? null : names);
					}

					FieldAcces.FieldCopyDelegate fiCop = null;
					Type tRow = null;
					bool firstReport = true;
					cntRows = rc.Count;
					// Each Calc is worth cnt progress units, so the calculation phase adds about a
					// tenth of the row count. For example, 200000 rows and 2000 Stats give cnt=10
					// and a maximum of 220000. With fewer rows than ten per Stats, cnt is 0 and
					// the calculation phase reports nothing.
					cnt = cntRows / 10 / cntStats;
					cntRows += cnt * cntStats;
					// An int user state sets the bar maximum in bw_ProgressChanged; the
					// "percentage" argument is used as a raw position.
					bw.ReportProgress(0, cntRows);
					foreach (UniArchiveBase row in rc)
					{
						if (bw.CancellationPending)
						{
							return;
						}
						Type T = row.GetType();
						uint ms = row.Period;

						if (T != TPrev)
						{
							// Rows whose period is non-zero and shorter than the aggregation
							// interval are aggregated before entering the statistics; all other
							// rows are used directly.
							realValues = (ms != 0 && ms < aggInMS);
							statsRow.Clear();
							if (aggregatedRows)
							{
								// For a VirtualRowCollection, a copy type holding only the named
								// fields is built, along with a delegate that copies rows into it.
								// When aggregating, the Stats bind to this copy type.
								tRow = UniAgregate.CreateCopyRowType(T, names);
								fiCop = FieldAcces.GetPropsToFieldsCopyDelegate(T, tRow, names);
							}

							if (aggregatedRows && realValues)
							{
								foreach (Stats st in stats)
								{
									if (st.Set(tRow))
										statsRow.Add(st);
								}
							}
							else
							{
								foreach (Stats st in stats)
								{
									if (st.Set(T))
										statsRow.Add(st);
								}
							}

							TPrev = T;
							prPeriod = ms;
						}
						else if (ms != prPeriod)
						{
							// When the period changes but the type stays the same, the Stats are
							// rebound between the row type and the copy type only when the mode
							// switches. statsRow itself is not rebuilt.
							if (aggregatedRows)
							{
								bool grp = ms != 0 && ms < aggInMS;
								if (realValues && !grp)
								{
									foreach (Stats st in stats)
									{
										st.Set(T);
									}
								}
								else if (!realValues && grp)
								{
									foreach (Stats st in stats)
									{
										st.Set(tRow);
									}
								}
								realValues = grp;
							}
							else
							{
								realValues = ms != 0 && ms < aggInMS;
							}
							prPeriod = ms;
						}

						if (realValues)
						{
							if (aggregatedRows)
							{
								// Each real row is copied into a new copy-type row created in this
								// session. aggregate.Add returns a finished aggregated row, or
								// null while an interval is still open.
								var rowq = Activator.CreateInstance(tRow, sess) as UniArchiveBase;
								fiCop.Invoke(row, rowq);
								rowq = aggregate.Add(rowq);
								if (rowq != null)
								{
									foreach (Stats st in statsRow)
									{
										st.Add(rowq);
									}
								}
							}
							else
							{
								var rowq = aggregate.Add(row);
								if (rowq != null)
								{
									foreach (Stats st in statsRow)
									{
										st.Add(rowq);
									}
								}
							}
						}
						else
						{
							foreach (Stats st in statsRow)
							{
								st.Add(row);
							}
						}

						cntr++;
						DateTime now = DateTime.Now;
						// Reports are throttled to one every 100 ms. A non-int state makes the bar
						// visible.
						if (now - prev > limit)
						{
							prev = now;
							if (firstReport)
							{
								bw.ReportProgress(cntr, true);
							}
							else
							{
								bw.ReportProgress(cntr);
								firstReport = false;
							}
						}
					}
					// A partly filled aggregation interval is flushed after the loop, unless the
					// collection reports isLast.
					if (realValues && !rc.isLast)
					{
						UniArchiveBase rowq = aggregate.GetLast();
						if (rowq != null)
						{
							foreach (Stats st in statsRow)
							{
								st.Add(rowq);
							}
						}
					}
				}
				if (cnt > 0)
				{
					object obCalc = new object();
					// The Stats are independent, so Calc runs in parallel. The lock guards cntr
					// and prev, and keeps the reports in sequence.
					Parallel.ForEach(stats, stat =>
					{
						stat.Calc();
						lock (obCalc)
						{
							cntr += cnt;
							DateTime now = DateTime.Now;
							if (now - prev > limit)
							{
								prev = now;
								bw.ReportProgress(cntr);
							}
						}
					});
				}
				else
				{
					Parallel.ForEach(stats, stat =>
					{
						stat.Calc();
					});
				}
				GC.Collect();
				e.Result = stats;
				// The final report moves the bar to its maximum.
				bw.ReportProgress(cntRows);
			}
		}

		/// <summary>
		/// Runs on the UI thread. A pending refresh starts a new run at once if the panel is
		/// visible; otherwise it is left for VisibleChanged, and the stale result is discarded.
		/// </summary>
		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (NeedRefresh)
			{
				if (GridFunctions.IsVisible(this))
				{
					NeedRefresh = false;
					bw.RunWorkerAsync( new object[] { record, range, arch });
				}
			}
			else
			{
				List<Stats> stats = e.Result as List<Stats>;
                if (stats != null)
				{
					try
					{
						// Drawing is suspended so that all charts are redrawn once. The finally
						// block resumes drawing even if filling the charts throws.
						GuiHelper.SuspendDrawing(this);

						foreach(ChartControlUnit cont in charts)
							cont.Series[0].Points.Clear();

						foreach (Stats st in stats)
						{
							st.AddPoint();
						}

						foreach (ChartControlUnit cont in charts)
						{
							var XY = cont.Diagram as XYDiagram;
							ScaleBreakCollection sbc = XY.AxisY.ScaleBreaks;
							sbc.Clear();

							SeriesPointCollection points = cont.Series[0].Points;
							if (points.Count > 1)
							{
								List<double> vals = new List<double>();
								foreach (SeriesPoint p in points)
								{
									vals.AddRange(p.Values);
								}
								vals.Sort();

								// Finds the largest gap between sorted values. If it exceeds half
								// the total span, a break is placed inside it, inset by 3% of the
								// span minus the gap. Example: for 1,2,3,100 the span is 99 and
								// the gap is 97, so the break runs from 3.06 to 99.94.
								int cnt = vals.Count;
								int break_point = 0;
								double min = vals[0], max = vals[cnt - 1], prv = min, ch;
								double br_max = 0, dif;
								for (int h = 1; h < cnt; h++)
								{
									ch = vals[h];
									dif = ch - prv;
									prv = ch;
									if (dif > br_max)
									{
										br_max = dif;
										break_point = h;
									}
								}
								dif = max - min;
								if (break_point > 0 && br_max > dif * 0.5)
								{
									dif = dif - br_max;
									sbc.Add(new ScaleBreak("", vals[break_point - 1] + dif * 0.03, vals[break_point] - dif * 0.03));
								}
							}
						}

						bool bO = false;
						foreach (ChartControlUnit cont in charts)
						{
							NavBarGroup g = (cont.Parent as NavBarGroupControlContainer).OwnerGroup;
							int cnt = cont.Series[0].Points.Count;
							bool visble = cnt > 0;
							if (visble)
							{
								if ((cont.Diagram as XYDiagram).Rotated)
								{
									// A rotated chart grows with its box count: 7 boxes give
									// 45+140=185.
									g.GroupClientHeight = 45 + cnt * 20;
								}
								bO = true;
								g.Visible = true;
							}
							else
							{
								g.Visible = false;
							}
						}

						//Caption
						string caption = range == null || record == null ? null : range.InteliString(true) + ", " + record.RecordAndObject;
						if (bO)
						{
							navBarControl1.Visible = true;
						}
						else
						{
							// When no chart has data, the label shows the no-data text followed by
							// the range and record caption.
							lbl.Text = Resources.GlobalTR.NoData + "\r\n\r\n" + caption;
							navBarControl1.Visible = false;
						}

						if (Parent != null && Parent.Parent != null)
						{
							var dp = Parent.Parent as DockPanel;
							string text = dp?.TabText;
							// The owner's text becomes the dock panel's tab text followed by the
							// caption, or only one of them when the other is null or empty.
							Parent.Parent.Text = caption == null ? text : string.IsNullOrEmpty(text) ? caption : text + ": " + caption;
						}
					}
					finally 
					{ 
						GuiHelper.ResumeDrawing(this); 
					}
				}
				progress.Visible = false;
			}
		}

		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// An int user state sets the maximum, any other non-null state shows the bar, and the
			// position is always updated.
			object o = e.UserState;
			if (o is int)
			{
				progress.Properties.Maximum = (int)e.UserState;
			}
			else if (e.UserState != null)
			{
				progress.Visible = true;
			}
			progress.Position = e.ProgressPercentage;
		}
		#endregion

		/// <summary>
		/// Starts a deferred run when the panel becomes visible. If a run is busy, it is cancelled
		/// with NeedRefresh left set, so bw_RunWorkerCompleted restarts it.
		/// </summary>
		private void PanelCursorsStats_VisibleChanged(object sender, EventArgs e)
		{
			if (NeedRefresh && GridFunctions.IsVisible(this))
			{
				if (bw.IsBusy)
				{
					bw.CancelAsync();
				}
				else
				{
					NeedRefresh = false;
					bw.RunWorkerAsync(new object[] { record, range, arch });
				}
			}
		}
	}
}
