/*
 * Derives three-phase IEEE 1459 power quantities from one archive row at a time. Calculate calls
 * SetProps to find the row type's property descriptors, but only when the type differs from the
 * last one seen, and keeps the outcome in isProps. It then reads voltages, currents, fundamentals,
 * positive-sequence values and active powers into fields and combines them into the public
 * results. SetProps picks one of two voltage sources and records the choice in ph3, which
 * Calculate then follows. The public fields keep the values of the last call that returned true,
 * so callers read them right after a true result.
 */
using System;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace PowerReport.eplug
{
	public class Power3PCalc
	{

		/// <summary>
		/// Row type whose descriptors are cached. Each row's type is compared against it, so
		/// SetProps runs once per distinct type.
		/// </summary>
		public Type oType;

		PropertyDescEx propVa;
		PropertyDescEx propVb;
		PropertyDescEx propVc;
		PropertyDescEx propVab;
		PropertyDescEx propVbc;
		PropertyDescEx propVca;
		PropertyDescEx propVa1;
		PropertyDescEx propVb1;
		PropertyDescEx propVc1;
		PropertyDescEx propFia1;
		PropertyDescEx propFib1;
		PropertyDescEx propFic1;
		PropertyDescEx propIa;
		PropertyDescEx propIb;
		PropertyDescEx propIc;
		PropertyDescEx propIn;
		PropertyDescEx propIa1;
		PropertyDescEx propIb1;
		PropertyDescEx propIc1;
		PropertyDescEx propIn1;
		PropertyDescEx propVPlus;
		PropertyDescEx propIPlus;
		PropertyDescEx propFiVPlus;
		PropertyDescEx propFiIPlus;
		PropertyDescEx propP;
		PropertyDescEx propP1;

		/// <summary>
		/// True when the type lacks per-phase fundamental voltages or angles. The propVa1..propVc1
		/// descriptors then hold line-to-line fundamentals instead.
		/// </summary>
		bool ph3;
		/// <summary>
		/// Result of the last SetProps. While it is false, every Calculate on rows of that type
		/// returns false without reading anything.
		/// </summary>
		bool isProps;
		float Ve;
		float Va;
		float Vb;
		float Vc;
		float Vab;
		float Vbc;
		float Vca;
		float Ve1;
		float Va1;
		float Vb1;
		float Vc1;
		float Vab1;
		float Vbc1;
		float Vca1;
		float VeH;
		float fia1;
		float fib1;
		float fic1;
		float Ia;
		float Ib;
		float Ic;
		float In;
		float Ie;
		float Ia1;
		float Ib1;
		float Ic1;
		float In1;
		float Ie1;
		float IeH;
		float VPlus;
		float fiVPlus;
		float IPlus;
		float fiIPlus;
		float P1;

		public float P;
		public float P1Plus;
		public float PH;
		public float PeH;
		public float Se;
		public float Se1;
		public float S1Plus;
		public float S1U;
		public float SeN;
		public float SeH;
		public float N;
		public float Q1Plus;
		public float DeI;
		public float DeV;
		public float DeH;
		public float PF;
		public float PFPlus;
		public float SeNSe1;
		public float S1US1Plus;

		public bool Calculate(QuadetorStructure row)
		{
			// Rows that are not universal-archive records are rejected before the cache is
			// touched, so oType stays as it was.
			if(!(row is UniArchiveBase))
				return false;

			Type rowType = row.GetType();
			if(oType != rowType)
			{
				isProps = SetProps(rowType);
				oType = rowType;
			}

			if(isProps)
			{
				// Degrees-to-radians factor (π/180). Angle properties are in degrees, while
				// Math.Cos and Math.Sin take radians.
				float toRad = 0.017453292f;

				Vab = (float)propVab.GetValue(row);
				Vbc = (float)propVbc.GetValue(row);
				Vca = (float)propVca.GetValue(row);
				if(ph3)
				{
					// In this mode the Va1/Vb1/Vc1 descriptors hold line-to-line fundamentals, so
					// their values go straight into Vab1..Vca1.
					Vab1 = (float)propVa1.GetValue(row);
					Vbc1 = (float)propVb1.GetValue(row);
					Vca1 = (float)propVc1.GetValue(row);

					// Equivalent voltage from line-to-line values alone. With Vab=Vbc=Vca=400 it
					// gives sqrt(3*160000/9) ≈ 230.9, the phase value of a symmetric system.
					Ve = SQRT0(((Vab * Vab + Vbc * Vbc + Vca * Vca) / 9));
					Ve1 = SQRT0(((Vab1 * Vab1 + Vbc1 * Vbc1 + Vca1 * Vca1) / 9));
				}
				else
				{
					Va = (float)propVa.GetValue(row);
					Vb = (float)propVb.GetValue(row);
					Vc = (float)propVc.GetValue(row);
					Va1 = (float)propVa1.GetValue(row);
					Vb1 = (float)propVb1.GetValue(row);
					Vc1 = (float)propVc1.GetValue(row);
					fia1 = (float)propFia1.GetValue(row) * toRad;
					fib1 = (float)propFib1.GetValue(row) * toRad;
					fic1 = (float)propFic1.GetValue(row) * toRad;
					// Fundamental line voltages come from phase magnitudes and angles by the law
					// of cosines. With Va1=Vb1=230 at angles 0° and −120°, cos(−120°)=−0.5 and
					// Vab1=230·√3≈398.4.
					Vab1 = SQRT0(Va1 * Va1 + Vb1 * Vb1 - 2 * Va1 * Vb1 * (float)Math.Cos(fib1 - fia1));
					Vbc1 = SQRT0(Vb1 * Vb1 + Vc1 * Vc1 - 2 * Vb1 * Vc1 * (float)Math.Cos(fic1 - fib1));
					Vca1 = SQRT0(Vc1 * Vc1 + Va1 * Va1 - 2 * Vc1 * Va1 * (float)Math.Cos(fia1 - fic1));

					// Phase and line-to-line squares are weighted together. For a symmetric
					// 230/398.4 system, (3·3·52900+3·158700)/18 = 52900, so Ve=230.
					Ve = SQRT0((3 * (Va * Va + Vb * Vb + Vc * Vc) + Vab * Vab + Vbc * Vbc + Vca * Vca) / 18);
					Ve1 = SQRT0((3 * (Va1 * Va1 + Vb1 * Vb1 + Vc1 * Vc1) + Vab1 * Vab1 + Vbc1 * Vbc1 + Vca1 * Vca1) / 18);
				}
				// Non-fundamental part of the equivalent voltage. SQRT0 yields 0 when Ve1 comes
				// out above Ve.
				VeH = SQRT0(Ve * Ve - Ve1 * Ve1);

				Ia = (float)propIa.GetValue(row);
				Ib = (float)propIb.GetValue(row);
				Ic = (float)propIc.GetValue(row);
				// Neutral current counts as 0 when the type has no I4 property, so three-wire rows
				// still produce a result.
				In = propIn == null ? 0 : (float)propIn.GetValue(row);
				Ia1 = (float)propIa1.GetValue(row);
				Ib1 = (float)propIb1.GetValue(row);
				Ic1 = (float)propIc1.GetValue(row);
				In1 = propIn1 == null ? 0 : (float)propIn1.GetValue(row);
				// Four-conductor equivalent current. With Ia=Ib=Ic=10 and In=0 it gives
				// sqrt(300/3)=10.
				Ie = SQRT0((Ia * Ia + Ib * Ib + Ic * Ic + In * In) / 3);
				Ie1 = SQRT0((Ia1 * Ia1 + Ib1 * Ib1 + Ic1 * Ic1 + In1 * In1) / 3);
				IeH = SQRT0(Ie * Ie - Ie1 * Ie1);

				P = (float)propP.GetValue(row);
				P1 = (float)propP1.GetValue(row);
				VPlus = (float)propVPlus.GetValue(row);
				fiVPlus = (float)propFiVPlus.GetValue(row) * toRad;
				IPlus = (float)propIPlus.GetValue(row);
				fiIPlus = (float)propFiIPlus.GetValue(row) * toRad;

				// Positive-sequence fundamental active and reactive power, taken from the phase
				// difference between the voltage and current phasors and using per-phase values
				// times three.
				P1Plus = 3 * VPlus * IPlus * (float)Math.Cos(fiVPlus - fiIPlus);
				Q1Plus = 3 * VPlus * IPlus * (float)Math.Sin(fiVPlus - fiIPlus);

				Se = 3 * Ve * Ie;
				S1Plus = 3 * VPlus * IPlus;
				Se1 = 3 * Ve1 * Ie1;
				SeH = 3 * VeH * IeH;

				// SeN and S1U split apparent power by Pythagorean difference: total against
				// fundamental, then fundamental against its positive-sequence part.
				SeN = SQRT0(Se * Se - Se1 * Se1);
				S1U = SQRT0(Se1 * Se1 - S1Plus * S1Plus);
				DeI = 3 * Ve1 * IeH;
				DeV = 3 * VeH * Ie1;

				// Harmonic active power is the part of the total left after the fundamental
				// three-phase value.
				PH = P - P1;
				PeH = PH;
				DeH = SQRT0(SeH * SeH - PeH * PeH);

				PF = P / Se;
				PFPlus = P1Plus / S1Plus;

				// Nonactive power from total apparent power and active power.
				N = SQRT0(Se * Se - P * P);

				SeNSe1 = SeN / Se1;
				S1US1Plus = S1U / S1Plus;
				return true;
			}
			return false;
		}

		public bool SetProps(Type t)
		{
			PropertyDescEx.GetProperties(t, null);

			// Per-phase fundamental voltages and angles are tried first, each under two
			// alternative names.
			propVa1 = GetProp(t, "Harmonics/Ufh_U_1fh_C", "Fund. Harmonic_U_1fh_C");
			propVb1 = GetProp(t, "Harmonics/Ufh_U_2fh_C", "Fund. Harmonic_U_2fh_C");
			propVc1 = GetProp(t, "Harmonics/Ufh_U_3fh_C", "Fund. Harmonic_U_3fh_C");
			propFia1 = GetProp(t, "Harmonics/Ufh_φU_1fh_C", "Fund. Harmonic_φU_1fh_C");
			propFib1 = GetProp(t, "Harmonics/Ufh_φU_2fh_C", "Fund. Harmonic_φU_2fh_C");
			propFic1 = GetProp(t, "Harmonics/Ufh_φU_3fh_C", "Fund. Harmonic_φU_3fh_C");
			if(propVa1 == null || propVb1 == null || propVc1 == null || propFia1 == null || propFib1 == null || propFic1 == null)
			{
				// Fallback to line-to-line fundamentals, stored in the same three descriptors.
				// Angles are not needed in this mode.
				ph3 = true;
				propVa1 = GetProp(t, "Harmonics/Ufh_U_12fh_C", "Fund. Harmonic_U_12fh_C");
				propVb1 = GetProp(t, "Harmonics/Ufh_U_23fh_C", "Fund. Harmonic_U_23fh_C");
				propVc1 = GetProp(t, "Harmonics/Ufh_U_31fh_C", "Fund. Harmonic_U_31fh_C");
				if(propVa1 == null || propVb1 == null || propVc1 == null)
					return false;
			}
			else
			{
				ph3 = false;
			}

			propVPlus = GetProp(t, "Symmetrical Components_Positive_U1_C");
			propFiVPlus = GetProp(t, "Symmetrical Components_Positive_φU1_C");
			propIPlus = GetProp(t, "Symmetrical Components_Positive_I1_C");
			propFiIPlus = GetProp(t, "Symmetrical Components_Positive_φI1_C");
			if(propVPlus == null || propFiVPlus == null || propIPlus == null || propFiIPlus == null)
				return false;

			// Phase averages are fetched in both modes but required only when ph3 is false, the
			// only mode that reads them.
			propVa = GetProp(t, "U_avg_U1_C");
			propVb = GetProp(t, "U_avg_U2_C");
			propVc = GetProp(t, "U_avg_U3_C");
			if(!ph3)
			{
				if(propVa == null || propVb == null || propVc == null)
					return false;
			}
			propVab = GetProp(t, "U_avg_U12_C");
			propVbc = GetProp(t, "U_avg_U23_C");
			propVca = GetProp(t, "U_avg_U31_C");
			if(propVab == null || propVbc == null || propVca == null)
				return false;

			propIa = GetProp(t, "I_avg_I1_C");
			propIb = GetProp(t, "I_avg_I2_C");
			propIc = GetProp(t, "I_avg_I3_C");
			// The neutral (I4) descriptors are optional and stay null when absent, and Calculate
			// checks for null before reading them.
			propIn = GetProp(t, "I_avg_I4_C");
			if(propIa == null || propIb == null || propIc == null)
				return false;

			propIa1 = GetProp(t, "Harmonics/Ifh_I_1fh_C", "Fund. Harmonic_I_1fh_C");
			propIb1 = GetProp(t, "Harmonics/Ifh_I_2fh_C", "Fund. Harmonic_I_2fh_C");
			propIc1 = GetProp(t, "Harmonics/Ifh_I_3fh_C", "Fund. Harmonic_I_3fh_C");
			propIn1 = GetProp(t, "Harmonics/Ifh_I_4fh_C", "Fund. Harmonic_I_4fh_C");
			if(propIa1 == null || propIb1 == null || propIc1 == null)
				return false;

			propP = GetProp(t, "P_avg_3P_C");
			propP1 = GetProp(t, "Harmonics/Pfh_avg_3Pfh_C", "Pfh_avg_3Pfh_C");
			if(propP == null || propP1 == null)
				return false;
			return true;
		}

		public static PropertyDescEx GetProp(Type t, string n1, string n2)
		{
			// The second name is looked up only when the first finds nothing. The result is null
			// when neither exists.
			PropertyDescEx pdx = PropertyDescEx.GetByName2(n1, t);
			if(pdx == null)
				pdx = pdx = PropertyDescEx.GetByName2(n2, t);
			return pdx;
		}

		public static PropertyDescEx GetProp(Type t, string n1)
		{
			return PropertyDescEx.GetByName2(n1, t);
		}

		/// <summary>
		/// Square root clamped at zero. Negative arguments, which arise from differences of nearly
		/// equal squares, return 0 instead of NaN.
		/// </summary>
		public float SQRT0(float val)
		{
			if(val < 0)
				return 0;
			return (float)Math.Sqrt(val);
		}
	}
}
