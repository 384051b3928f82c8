/*
 * Holds the nested row and time-range types used by the electricity meter tab. g4q3pData and
 * g6q3pData each hold one labelled row of ready-made strings, built either from float readings or,
 * for g4q3pData, from counter pairs whose difference is scaled by k. ELMrecords keeps the first
 * and last record time and clamps requested times into that span.
 */
using System;
using System.Windows.Forms;

using log4net;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

using QUADETOR.Lib;

using Resources;

using DevExpress.XtraDataLayout;
using ENVIS.Model;
using QUADETOR;

namespace QUADETOR.GUILib
{
	public partial class ElmeterTabUNI : DevExpress.XtraEditors.XtraUserControl
	{
		
		public static readonly ILog log = LogManager.GetLogger(typeof(ElmeterTabUNI));

		/// <summary>
		/// One labelled row of four display strings; both non-empty constructors fill every value,
		/// while the parameterless one leaves them all null.
		/// </summary>
		private class g4q3pData
		{
			string text, import, export, induktivni, kapacitni;

			/// <summary>
			/// Each float is passed through FloatFormat with 3 and stored as its string, so the row
			/// keeps text rather than numbers.
			/// </summary>
			public g4q3pData(string text, float import, float export, float induktivni, float kapacitni)
			{
				Text = text;
				Import = FloatFormat(import, 3).ToString();
				Export = FloatFormat(export, 3).ToString();
				Induktivni = FloatFormat(induktivni, 3).ToString();
				Kapacitni = FloatFormat(kapacitni, 3).ToString();
			}
			
			// pro vypocet "Delta"
			public g4q3pData(string text, ulong import, ulong importLM, ulong export, ulong exportLM, ulong induktivni, ulong induktivniLM, ulong kapacitni, ulong kapacitniLM, float k)
			{
				Text = text;
				// Each value is a counter's change from its LM reading, scaled by k: import 1500,
				// importLM 1000 and k 0.001 give 0.5, while import 900 with importLM 1000 gives
				// "---".
				this.import = Calc( import, importLM, k);
				this.export = Calc(export,exportLM, k);
				this.induktivni = Calc(induktivni, induktivniLM, k);
				this.kapacitni = Calc( kapacitni, kapacitniLM, k);
			}

			/// <summary>
			/// A negative scaled result is shown as "---" instead of a number, and a negative k
			/// also produces it for a rising counter.
			/// </summary>
			string Calc(ulong cur, ulong LM, float k)
			{
				// The difference is taken in ulong in the direction that cannot wrap and negated
				// when cur < LM, so cur < LM gives a negative number instead of a ulong wraparound.
				// Only the difference is converted to float, so large counters are not rounded first.
				float r = (cur >= LM ? (float)(cur - LM) : -(float)(LM - cur)) * k;
				if (r < 0) return "---";
				return FloatFormat(r, 3).ToString();
			}

			public string Text
			{
				get
				{
					return text;
				}

				set
				{
					text = value;
				}
			}

			public string Import
			{
				get
				{
					return import;
				}

				set
				{
					import = value;
				}
			}

			public string Export
			{
				get
				{
					return export;
				}

				set
				{
					export = value;
				}
			}

			public string Induktivni
			{
				get
				{
					return induktivni;
				}

				set
				{
					induktivni = value;
				}
			}

			public string Kapacitni
			{
				get
				{
					return kapacitni;
				}

				set
				{
					kapacitni = value;
				}
			}

			public g4q3pData()
			{
			}
		}



		private class g6q3pData
		{
			string text, import, export, induktivniI, induktivniE, kapacitniI, kapacitniE;

			public g6q3pData(string text, float Pi, float Pe, float Li, float Le, float Ci, float Ce)
			{
				Text = text;
				Import = FloatFormat(Pi, 3).ToString();
				Export = FloatFormat(Pe, 3).ToString();
				InduktivniI = FloatFormat(Li, 3).ToString();
				InduktivniE = FloatFormat(Le, 3).ToString();
				KapacitniI = FloatFormat(Ci, 3).ToString();
				KapacitniE = FloatFormat(Ce, 3).ToString();
			}

			/// <summary>
			/// Same rule as the four-column Calc: a negative scaled difference yields "---".
			/// </summary>
			string Calc(ulong cur, ulong LM, float k)
			{
				float r = (cur >= LM ? (float)(cur - LM) : -(float)(LM - cur)) * k;
				if (r < 0) return "---";
				return  FloatFormat(r, 3).ToString();
			}

			public string Text
			{
				get
				{
					return text;
				}

				set
				{
					text = value;
				}
			}

			public string Import
			{
				get
				{
					return import;
				}

				set
				{
					import = value;
				}
			}

			public string Export
			{
				get
				{
					return export;
				}

				set
				{
					export = value;
				}
			}

			public string InduktivniI
			{
				get
				{
					return induktivniI;
				}

				set
				{
					induktivniI = value;
				}
			}

			public string InduktivniE
			{
				get
				{
					return induktivniE;
				}

				set
				{
					induktivniE = value;
				}
			}

			public string KapacitniI
			{
				get
				{
					return kapacitniI;
				}

				set
				{
					kapacitniI = value;
				}
			}

			public string KapacitniE
			{
				get
				{
					return kapacitniE;
				}

				set
				{
					kapacitniE = value;
				}
			}

			public g6q3pData()
			{
			}
		}



		public class ELMrecords
		{
			/// <summary>
			/// Sentinel meaning no records; Valid is false while LastTime still equals it.
			/// </summary>
			public DateTime Invalid = new DateTime(2000, 1, 1);

			public DateTime FirstTime, LastTime;

			public bool Valid { get { return LastTime != Invalid; } }

			/// <summary>
			/// Clamps t into FirstTime..LastTime: with records from 08:00 to 12:00, 07:00 gives
			/// 08:00, 13:00 gives 12:00, and 10:00 is returned unchanged.
			/// </summary>
			public DateTime GetTime(DateTime t)
			{
				if (t < FirstTime) return FirstTime;
				if (t > LastTime) return LastTime;
				return t;
			}

			public DateTime GetTimeL(DateTime t)
			{
				// t is converted to UTC before clamping and the result back to local time, so
				// FirstTime and LastTime are compared as UTC values.
				return GetTime(t.ToUniversalTime()).ToLocalTime();
			}
		}
		
	}
}
