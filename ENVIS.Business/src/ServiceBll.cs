using System;
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Communication.DenverPort;
using QUADETOR.Types;
using ENVIS.DAL;
using QUADETOR.Lib;
using QUADETOR.Types.Delegates;
using QUADETOR.DATABLOCS;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public static QUADETOR.Types.Delegates.DelegateTryAgainQuestion tryAgainQuestionDelegate;
        public static QUADETOR.Types.Delegates.DelegateTryAgainSkipBadRecordsSkipWholeArchiveQuestion TryAgainSkipBadRecordsSkipWholeArchiveQuestion;
			
			public ServiceBll( )
		{
			// Connection problems from the device operations object are raised again as this
			// class's ConnectionProblem event.
			deviceOperation.ConnectionProblem +=new EventHandler<EventArgs>( deviceOperation_ConnectionProblem );
		}

		private void deviceOperation_ConnectionProblem( object sender, EventArgs e )
		{
			OnConnectionProblem();
		}

        public QUADETOR.Types.Delegates.DelegateShowMessageErrCode ShowMessageErrCode
        {
            set {
                ENVIS.DAL.QuadetorDeviceOperations.ShowMessageErrCode = value;
            }
        }

		/// <summary>
		/// Generuje zdarzenie ConnectionProblem.
		/// </summary>
		public virtual void OnConnectionProblem() {
			if (ConnectionProblem != null) {
				ConnectionProblem(this, new EventArgs());
			}
		}
		/// <summary>
		/// Zdarzenie informujące, że wystąpił problem w komunikacji.
		/// </summary>
		public event EventHandler<EventArgs> ConnectionProblem;
		private IQuadetorDeviceOperations _quadetorDeviceOperation = new QuadetorDeviceOperations();

		/// <summary>
		/// Instancja obiektu do wykonywania operacji komunikacji.
		/// </summary>
		public IQuadetorDeviceOperations quadetorDeviceOperation {
			get { return _quadetorDeviceOperation; }
		}
		/// <summary>
		/// Instancja obiektu do wykonywania operacji komunikacji.
		/// </summary>
		public QuadetorDeviceOperations deviceOperation {
			// This is null if the operations instance is not a QuadetorDeviceOperations. The
			// constructor relies on it being one.
			get { return _quadetorDeviceOperation as QuadetorDeviceOperations; }
		}
		
		/// <summary>
		/// Instancja obiektu monitorującego przebieg wykonywanych poleceń.
		/// </summary>
		public ThreadManager threadManager = new ThreadManager();

		List<MaxTimes> maxTimes = new List<MaxTimes>();

		/// <summary>
		/// Ustawia aktualny język.
		/// </summary>
		public string Lang {
			set {
				threadManager.Lang = value;
			}
		}

		/// <summary>
		/// Ustawia pola obiektu na podstawie nazwy wyciągniętej ze skalowania.
		/// </summary>
		public static void SetValueToGetGroupSgNamePn(ENVIS.Model.UniArchiveBase uab, Type t,string n, float value,float max,float min,bool isavg,bool ismax,bool ismin)
		{
			// The max and min property names come from replacing every "avg" in the postfix. If
			// the postfix has no "avg", all three lookups use the same name.
			string q = GetGroupSgNamePn(n).Item4;
			string qm = q.Replace("avg", "max");
			string qn = q.Replace("avg", "min");

			if (isavg)
			{
				// A name with no matching property is skipped without error, and so is a flag that
				// is false.
				PropertyDescEx ex = PropertyDescEx.GetByName2(q, t);
				if (ex != null)
				{
					ex.SetValue(uab, value);
				}
			}

			if (ismax)
			{
				PropertyDescEx exm = PropertyDescEx.GetByName2(qm, t);
				if (exm != null)
				{
					exm.SetValue(uab, max);
				}
			}

			if (ismin)
			{
				PropertyDescEx exn = PropertyDescEx.GetByName2(qn, t);
				if (exn != null)
				{
					exn.SetValue(uab, min);
				}
			}
		}


		/// <summary>
		///Ustawia pola obiektu na podstawie nazwy wyciągniętej ze skalowania.
		/// </summary>
		public static void SetValueToGetGroupSgNamePn(ENVIS.Model.UniArchiveBase uab, Type t, string n, float value)
		{
			PropertyDescEx ex = PropertyDescEx.GetByName2(GetGroupSgNamePn(n).Item4, t);
			if (ex != null)
			{
				ex.SetValue(uab, value);
			}
		}


		/// <summary>
		/// Zwraca Tuple o formacie:
		/// Grupa_Podgrupa_Sygnał_Wartość_doskalowana
		/// </summary>
		public static TupleC<string, string, string, string, bool> GetGroupSgNamePn(string n)
		{
			// Placeholders are replaced before any splitting, so the returned names and the
			// property name looked up from the postfix hold the symbols, not the brace codes.
			n = n.Replace("{fi}", "φ");
			n = n.Replace("{d}", "Δ");
			n = n.Replace("{O}", "Ω");

			n = n.Replace("{1}", "Ⅰ");
			n = n.Replace("{2}", "Ⅱ");
			n = n.Replace("{3}", "Ⅲ");
			n = n.Replace("{4}", "Ⅳ");

			bool zastępcza = false;
			// The "EM_" prefix is removed before splitting so it never becomes the group; its
			// presence is returned as the fifth tuple item.
			if (n.StartsWith("EM_"))
			{
				zastępcza = true;
				n = n.Remove(0,3);
			}

			string group = null;
			string subGroup = null;
			string sygname;

			string postfix = null;



			// Split on '_' after placeholder and EM_ handling. "A_B_C_D" gives group "A/B",
			// subgroup "C", signal "D"; a name without '_' is only the signal, with group and
			// subgroup null.
			string[] a = n.Split('_');
			sygname = n;
			if ( a.Length > 1 )
			{
				group = a[0];
				sygname = a[a.Length - 1];
				if ( a.Length > 2 )
				{
					subGroup = a[a.Length - 2];
				}

				if ( a.Length > 3 )
				{
					for ( int i = 1 ; i < a.Length - 2 ; i++ )
					{
						group = group + @"/" + a[i];
					}
				}
			}

			// The postfix always ends in "_C" and rejoins only the parts that are present, so
			// "A_B_C_D" becomes "A/B_C_D_C" and "X" becomes "X_C".
			postfix = (group == null ? "" : group + "_") + (subGroup == null ? "" : subGroup + "_") + sygname + "_C";


			return new TupleC<string, string, string, string, bool>( group, subGroup, sygname, postfix,zastępcza );
		}
	}

}
