/*
 * Holds one compensation step's three per-phase reactive values, read from and written to the
 * QCompensation section under keys Q{step}_{phase}, where step is the zero-based Index plus one.
 * The sign of each raw value encodes its kind: negative means capacitor and positive means
 * inductor. The P properties expose magnitudes scaled by 1/1000, and the CL flags keep each sign
 * consistent with the chosen kind. ToString and GetTypeC summarise the step for display.
 */
using System;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace QCompensation
{
	public class Compensator
	{
		public TimeSpan TotalSwitch;
		public bool used;
		public float Phase1;
		public float Phase2;
		public float Phase3;
		public int Index;			// Kademe Kimliği (necessary) (Kademe ismindeki numaraya karşılık gelir)

		/// <summary>
		/// The getter returns the magnitude divided by 1000, so Phase1 = -2500 gives 2.5; the
		/// setter multiplies by 1000 and takes the sign from Phase1CL.
		/// </summary>
		public float Phase1P
		{
			get
			{
				if (Phase1 >= 0)
				{
					return Phase1 / 1000;
				}
				else
				{
					return -Phase1 / 1000;
				}
			}
			set
			{
				if (!Phase1CL)
				{
					Phase1 = value * 1000;
				}
				else
				{
					Phase1 = -value * 1000;
				}
			}
		}
		/// <summary>
		/// Same scaling and sign rule as Phase1P, applied to phase 2.
		/// </summary>
		public float Phase2P
		{
			get
			{
				if (Phase2 >= 0)
				{
					return Phase2 / 1000;
				}
				else
				{
					return -Phase2 / 1000;
				}
			}
			set
			{
				if (!Phase2CL)
				{
					Phase2 = value * 1000;
				}
				else
				{
					Phase2 = -value * 1000;
				}
			}
		}
		/// <summary>
		/// Same scaling and sign rule as Phase1P, applied to phase 3.
		/// </summary>
		public float Phase3P
		{
			get
			{
				if (Phase3 >= 0)
				{
					return Phase3 / 1000;
				}
				else
				{
					return -Phase3 / 1000;
				}
			}
			set
			{
				if (!Phase3CL)
				{
					Phase3 = value * 1000;
				}
				else
				{
					Phase3 = -value * 1000;
				}
			}
		}

		/// <summary>
		/// Remembered kind per phase, consulted only while that phase's value is zero, because a
		/// nonzero value's sign decides the kind.
		/// </summary>
		bool _Phase1CL = true;
		bool _Phase2CL = true;
		bool _Phase3CL = true;

		public bool Phase1CL // Kapasitör/bobin (true/false)
		{
			get
			{
				if (Phase1 != 0)
				{
					return (Phase1 < 0);
				}
				else
				{
					return _Phase1CL;
				}
			}
			set
			{
				// The comparison binds before ^, so this reads value ^ (Phase1 <= 0): value true
				// with Phase1 = 300 flips it to -300, while a zero value stays zero and only the
				// flag changes.
				_Phase1CL = value;
				//bobin ise sayı > 0 olmalı, kapasitör ise sayı < 0 olmalı
				if (value ^ Phase1 <= 0)
					Phase1 = -Phase1;
			}
		}
		public bool Phase2CL
		{
			get
			{
				if (Phase2 != 0)
				{
					return (Phase2 < 0);
				}
				else
				{
					return _Phase2CL;
				}
			}
			set
			{
				_Phase2CL = value;
				if (value ^ Phase2 <= 0)
					Phase2 = -Phase2;
			}
		}
		public bool Phase3CL
		{
			get
			{
				if (Phase3 != 0)
				{
					return (Phase3 < 0);
				}
				else
				{
					return _Phase3CL;
				}
			}
			set
			{
				_Phase3CL = value;
				if (value ^ Phase3 <= 0)
					Phase3 = -Phase3;
			}
		}
		public int IndexP
		{
			// One-based step number for display; Index itself stays zero-based.
			get { return Index + 1; }
			set { Index = value - 1; }
		}

		public Compensator(int index)
		{
			Phase1 = RegENVIS.Read("QCompensation", "Q" + (index + 1).ToString() + "_1", 0f);
			// A stored zero counts as a capacitor, matching the field defaults.
			_Phase1CL = Phase1 <= 0;
			Phase2 = RegENVIS.Read("QCompensation", "Q" + (index + 1).ToString() + "_2", 0f);
			_Phase2CL = Phase2 <= 0;
			Phase3 = RegENVIS.Read("QCompensation", "Q" + (index + 1).ToString() + "_3", 0f);
			_Phase3CL = Phase3 <= 0;
			Index = index;
		}
		public void Save()
		{
			// Raw signed values are written, so both kind and magnitude round-trip through the
			// constructor.
			RegENVIS.writeFloat("QCompensation", "Q" + (Index + 1).ToString() + "_1", Phase1);
			RegENVIS.writeFloat("QCompensation", "Q" + (Index + 1).ToString() + "_2", Phase2);
			RegENVIS.writeFloat("QCompensation", "Q" + (Index + 1).ToString() + "_3", Phase3);
		}
		
		public override string ToString()
		{
			// The largest absolute value picks one unit prefix, and the factor returned through
			// mul scales every phase so they all share that unit.
			float maxMagnitude = (Phase1 < 0) ? -Phase1 : Phase1;
			float magnitude = (Phase2 < 0) ? -Phase2 : Phase2;
			if (magnitude > maxMagnitude)
				maxMagnitude = magnitude;
			magnitude = (Phase3 < 0) ? -Phase3 : Phase3;
			if (magnitude > maxMagnitude)
				maxMagnitude = magnitude;

			float mul = 1;
			string unit = QUADETORConvert.GetPrefixUnit("var", maxMagnitude, ref mul);
			string str = "Step " + (Index + 1).ToString() + ": ";
			bool oldYazildi = false;
			// Zero phases are omitted; oldYazildi records that a part was already written, so "; "
			// appears only between parts.
			if (Phase1 != 0)
			{
				oldYazildi = true;
				str += GetVal(1, Phase1, mul, unit);
			}
			if (Phase2 != 0)
			{
				if (oldYazildi)
					str += "; ";
				oldYazildi = true;
				str += GetVal(2, Phase2, mul, unit);
			}
			if (Phase3 != 0)
			{
				if (oldYazildi)
					str += "; ";
				str += GetVal(3, Phase3, mul, unit);
			}
			return str;
		}
		string GetVal(int phase, float val, float mul, string unit)
		{
			// Negative values print as C with their magnitude, others as L.
			if (val < 0)
				return "C" + phase.ToString() + " = " + (-val * mul).ToString() + unit;
			else
				return "L" + phase.ToString() + " = " + (val * mul).ToString() + unit;
		}

		/// <summary>
		/// Bu fonksiyon compensator değerine göre mesela L13 gibi bir değer döndürür
		/// </summary>
		public string GetTypeC()
		{
			// Example: Phase1 = -5, Phase2 = 0, Phase3 = -2 gives c = C13, returned as C31. A mix
			// of capacitor and inductor phases returns Z, and all-zero returns 0.
			bool rf1 = Phase1 < 0;	// C1
			bool rf2 = Phase2 < 0;	// C2
			bool rf3 = Phase3 < 0;	// C3
			bool rl1 = Phase1 > 0;	// L1
			bool rl2 = Phase2 > 0;	// L2
			bool rl3 = Phase3 > 0;	// L3
			string c = "C";
			string l = "L";
			if (rf1) c += "1";
			if (rf2) c += "2";
			if (rf3) c += "3";
			if (rl1) l += "1";
			if (rl2) l += "2";
			if (rl3) l += "3";
			if (c == "C")
			{
				// L13 is reported as L31, just as C13 becomes C31 below.
				if (l == "L13")
					l = "L31";
				if (l == "L") return "0";
				else return l;
			}
			else
			{
				if (l == "L13")
					l = "L31";
				if (c == "C13") c = "C31";
				if (l == "L") return c;
				else return "Z";
			}
		}
	}
}
