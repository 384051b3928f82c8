/*
 * Gathers three-phase power results from many rows into one running aggregate per quantity. The
 * constructor gives each of the eighteen public Sum fields its own Sum, seeded with the extreme
 * float pair. Add then passes each Power3PCalc value into the field of the same name. The fields
 * are public, so they can be read once every row has been added.
 */
using QUADETOR.Structures;
using ENVIS.Model;
using ENVIS.Facade;
using System.Windows.Forms;
using QUADETOR.GUILib.TT.Reports;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;


namespace PowerReport.eplug

{
	/// <summary>
	/// Collects Power3PCalc results over many rows, one Sum per public result. PeH is not collected
	/// because it always equals PH.
	/// </summary>
	public class Power3PSum
	{
		public Sum P;
		public Sum P1Plus;
		public Sum PH;
		public Sum Se;
		public Sum Se1;
		public Sum S1Plus;
		public Sum S1U;
		public Sum SeN;
		public Sum SeH;
		public Sum N;
		public Sum Q1Plus;
		public Sum DeI;
		public Sum DeV;
		public Sum DeH;
		public Sum PF;
		public Sum PFPlus;
		public Sum SeNSe1;
		public Sum S1US1Plus;

		public Power3PSum()
		{
			// Seeds are the extreme floats; float.MinValue is the most negative float, not the
			// smallest positive one.
			Se = new Sum(float.MaxValue, float.MinValue);
			Se1 = new Sum(float.MaxValue, float.MinValue);
			SeN = new Sum(float.MaxValue, float.MinValue);
			SeH = new Sum(float.MaxValue, float.MinValue);
			S1U = new Sum(float.MaxValue, float.MinValue);
			S1Plus = new Sum(float.MaxValue, float.MinValue);
			P = new Sum(float.MaxValue, float.MinValue);
			P1Plus = new Sum(float.MaxValue, float.MinValue);
			PH = new Sum(float.MaxValue, float.MinValue);
			N = new Sum(float.MaxValue, float.MinValue);
			Q1Plus = new Sum(float.MaxValue, float.MinValue);
			DeI = new Sum(float.MaxValue, float.MinValue);
			DeV = new Sum(float.MaxValue, float.MinValue);
			DeH = new Sum(float.MaxValue, float.MinValue);
			PF = new Sum(float.MaxValue, float.MinValue);
			PFPlus = new Sum(float.MaxValue, float.MinValue);
			SeNSe1 = new Sum(float.MaxValue, float.MinValue);
			S1US1Plus = new Sum(float.MaxValue, float.MinValue);
		}

		/// <summary>
		/// Reads all eighteen members of vals, so a null vals fails at the first read. Each value
		/// reaches only the Sum of the same name, so the order of these calls does not mix
		/// quantities.
		/// </summary>
		public void Add(Power3PCalc vals)
		{
			P.Add(vals.P);
			P1Plus.Add(vals.P1Plus);
			PH.Add(vals.PH);
			Q1Plus.Add(vals.Q1Plus);
			Se.Add(vals.Se);
			Se1.Add(vals.Se1);
			SeN.Add(vals.SeN);
			S1Plus.Add(vals.S1Plus);
			S1U.Add(vals.S1U);
			DeI.Add(vals.DeI);
			DeV.Add(vals.DeV);
			SeH.Add(vals.SeH);
			DeH.Add(vals.DeH);
			N.Add(vals.N);
			PFPlus.Add(vals.PFPlus);
			PF.Add(vals.PF);
			// The two ratio results are passed on like the others.
			SeNSe1.Add(vals.SeNSe1);
			S1US1Plus.Add(vals.S1US1Plus);
		}
	}
}
