using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Types;
using ZedGraph;

namespace ScatterPlot
{
	/// <summary>
	/// Kind of the Z (colour) axis of a scatter plot.
	/// </summary>
	public enum EZAx
	{
		Konstanta,
		Time,
		TimeOfDay,
		TimeOfWeek,
		Quantity
	}

	/// <summary>
	/// Z axis choice offered in the setting form; one shared instance per kind, so the form
	/// compares them by reference.
	/// </summary>
	public class ZAxType
	{
		public static readonly ZAxType Konstanta = new ZAxType(EZAx.Konstanta);
		public static readonly ZAxType Time = new ZAxType(EZAx.Time);
		public static readonly ZAxType TimeOfDay = new ZAxType(EZAx.TimeOfDay);
		public static readonly ZAxType TimeOfWeek = new ZAxType(EZAx.TimeOfWeek);
		public static readonly ZAxType Quantity = new ZAxType(EZAx.Quantity);

		public readonly EZAx zax;

		private ZAxType(EZAx zax)
		{
			this.zax = zax;
		}

		public override string ToString()
		{
			return zax.ToString();
		}
	}

	/// <summary>
	/// One quantity of one archive, as listed on the X, Y and Z axes of the setting form.
	/// </summary>
	public class ArchProp
	{
		public readonly ArchDescriptionDB arch;
		public readonly PropertyDescEx prop;

		public ArchProp(ArchDescriptionDB arch, PropertyDescEx prop)
		{
			this.arch = arch;
			this.prop = prop;
		}

		/// <summary>
		/// Value of the quantity in one row as a double, or NaN when the row gives no number.
		/// </summary>
		public double GetValue(QuadetorStructure row)
		{
			object o = prop.GetValue(row);
			if (o is float f) return f;
			if (o is double d) return d;
			if (o is IConvertible c && !(o is string) && !(o is DateTime))
			{
				try { return c.ToDouble(null); } catch { }
			}
			return double.NaN;
		}

		public override string ToString()
		{
			return arch.ToString() + ": " + prop.ToString();
		}

		/// <summary>
		/// Language-independent name, as stored in the registry list of plots.
		/// </summary>
		public string ToStringUni()
		{
			return arch.ArchNum + ":" + prop.GetName();
		}
	}

	/// <summary>
	/// One scatter plot: X and Y quantities of one archive, the Z axis (a ZAxType or an
	/// ArchProp) and the colours the Z range runs between.
	/// </summary>
	public class ScatterArch
	{
		private static readonly ColorConverter cc = new ColorConverter();

		public readonly ArchProp X, Y;
		public readonly object Z;
		public readonly Color From, To;

		public ScatterArch(ArchProp x, ArchProp y, object z, Color from, Color to)
		{
			X = x;
			Y = y;
			Z = z;
			From = from;
			To = to;
		}

		public ZAxType Type
		{
			get { return Z as ZAxType ?? ZAxType.Quantity; }
		}

		public override string ToString()
		{
			return X + " x " + Y + " x " + Z;
		}

		/// <summary>
		/// "X x Y x Z x From x To", the form SettingForm.LoadPlots reads back.
		/// </summary>
		public string ToStringUni()
		{
			string z = Z is ArchProp ? (Z as ArchProp).ToStringUni() : Type.zax.ToString();
			return X.ToStringUni() + " x " + Y.ToStringUni() + " x " + z + " x " + cc.ConvertToInvariantString(From) + " x " + cc.ConvertToInvariantString(To);
		}

		public override bool Equals(object obj)
		{
			ScatterArch other = obj as ScatterArch;
			return other != null && other.ToStringUni() == ToStringUni();
		}

		public override int GetHashCode()
		{
			return ToStringUni().GetHashCode();
		}
	}

	/// <summary>
	/// Builds the scatter plots: the user picks the X/Y/Z combinations in SettingForm, the rows of
	/// the archive are read once per plot and each plot gets its own dock panel.
	/// </summary>
	public static class ScatterGraph
	{
		public static List<Control> CreateScatterPlots(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps,
		                                               IDataSource ds, DockManager DM, IOperationManager opManager,
		                                               IDisposable session, bool showMesages)
		{
			var res = new List<Control>();
			var props = new List<ArchProp>();
			foreach (ArchProps ap in ArchProps)
				foreach (PropertyDescEx p in ap.Props)
					props.Add(new ArchProp(ap.arch, p));
			if (props.Count < 2)
				return res;

			List<ScatterArch> scatters = null;
			Func<bool> ask = () =>
			{
				using (var form = new SettingForm(props))
				{
					if (form.ShowDialog(DM != null ? DM.Form : null) != DialogResult.OK)
						return false;
					scatters = form.Scatters;
					return true;
				}
			};
			Control owner = DM != null ? DM.Form : null;
			bool ok = (owner != null && owner.InvokeRequired) ? (bool)owner.Invoke(ask) : ask();
			if (!ok || scatters == null)
				return res;

			foreach (ScatterArch sc in scatters)
			{
				if (opManager != null && opManager.isCanceling)
					break;
				var x = new List<double>();
				var y = new List<double>();
				var z = new List<double>();
				using (RowCollection rows = ds.GetRows(record, sc.X.arch, range, session, 0, false))
				{
					foreach (QuadetorStructure row in rows)
					{
						double vx = sc.X.GetValue(row), vy = sc.Y.GetValue(row);
						if (double.IsNaN(vx) || double.IsNaN(vy))
							continue;
						x.Add(vx);
						y.Add(vy);
						z.Add(GetZ(sc, row));
					}
				}
				Func<Control> make = () => CreatePanel(record, DM, sc, x, y, z);
				res.Add((owner != null && owner.InvokeRequired) ? (Control)owner.Invoke(make) : make());
			}
			return res;
		}

		/// <summary>
		/// Z value of one row: 0 for a constant colour, else the time (OLE date), hour of the day,
		/// hour of the week (from Monday) or the Z quantity.
		/// </summary>
		private static double GetZ(ScatterArch sc, QuadetorStructure row)
		{
			if (sc.Z is ArchProp)
				return (sc.Z as ArchProp).GetValue(row);
			if (sc.Type == ZAxType.Konstanta)
				return 0;
			UniArchiveBase uni = row as UniArchiveBase;
			if (uni == null)
				return 0;
			DateTime t = uni.Time.ToLocalTime();
			if (sc.Type == ZAxType.TimeOfDay)
				return t.TimeOfDay.TotalHours;
			if (sc.Type == ZAxType.TimeOfWeek)
				return ((int)t.DayOfWeek + 6) % 7 * 24 + t.TimeOfDay.TotalHours;
			return t.ToOADate();
		}

		private static Control CreatePanel(SmpMeasNameDB record, DockManager DM, ScatterArch sc, List<double> x, List<double> y, List<double> z)
		{
			var graph = new ZedGraphControl();
			GraphPane pane = graph.GraphPane;
			pane.Title.Text = sc.ToString();
			pane.XAxis.Title.Text = sc.X.ToString();
			pane.YAxis.Title.Text = sc.Y.ToString();

			double zMin = double.MaxValue, zMax = double.MinValue;
			foreach (double v in z)
			{
				if (double.IsNaN(v)) continue;
				if (v < zMin) zMin = v;
				if (v > zMax) zMax = v;
			}
			var list = new PointPairList();
			for (int i = 0; i < x.Count; i++)
				list.Add(x[i], y[i], double.IsNaN(z[i]) ? zMin : z[i]);

			LineItem curve = pane.AddCurve(null, list, sc.From, SymbolType.Circle);
			curve.Line.IsVisible = false;
			curve.Symbol.Size = 3;
			if (sc.Type == ZAxType.Konstanta || zMax <= zMin)
			{
				curve.Symbol.Fill = new Fill(sc.From);
			}
			else
			{
				// The gradient runs From..To over the Z range.
				curve.Symbol.Fill = new Fill(sc.From, sc.To);
				curve.Symbol.Fill.Type = FillType.GradientByZ;
				curve.Symbol.Fill.RangeMin = zMin;
				curve.Symbol.Fill.RangeMax = zMax;
			}
			curve.Symbol.Border.IsVisible = false;
			graph.AxisChange();
			graph.Dock = DockStyle.Fill;

			if (DM != null)
			{
				DockPanel panel = GuiHelper.AddPanel(DM, null, GuiHelper.OtherTag);
				panel.Text = Resources.GlobalTR.ScatterPlots + ": " + record.MeasurementPath;
				panel.Controls.Add(graph);
			}
			return graph;
		}
	}
}
