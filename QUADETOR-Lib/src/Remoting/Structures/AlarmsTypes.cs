/*
 * Builds the list of alarm types that a device can raise, chosen from its identification, and
 * formats numeric readings with metric prefixes. GetAvailableTypes walks an else-if chain over
 * device kinds: some branches add a whole numeric block of AlarmTypes codes, others add a block
 * and then remove the members the device lacks, and the F4 block is filtered by the trailing digit
 * of each enum name. FormatFloat scales a value to a prefix, picks decimal places by magnitude,
 * and writes the prefix back through its ref argument. The remaining helpers convert TriggerAt to
 * and from the class's Every and First strings, and test which numeric block an alarm code falls
 * in.
 */
using System.Collections.Generic;
using System;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Remoting.Structures
{
	/// <summary>
	/// Описание типов аварий
	/// </summary>
	public partial class AlarmsTypes
	{
		/// <summary>
		/// Each Start/End pair gives inclusive bounds of a block of AlarmTypes codes; the loops
		/// below cast every int in [Start, End] to AlarmTypes.
		/// </summary>
		public const int Start_AnalogIO = 710, End_AnalogIO = 725;
		public const int Start_SMD = 701, End_SMD = 703;
		public const int Start_SMYZ = 601, End_SMYZ = 632;
		public const int Start_NOVAR = 801, End_NOVAR = 1156;
		/// <summary>
		/// SMP and SMC share the same block, 401–471, so isSMC144 and the SMC part of isSMP test
		/// the same codes.
		/// </summary>
		public const int Start_SMP = 401, End_SMP = 471;
		public const int Start_SMC = 401, End_SMC = 471;
		public const int Start_SMLMN = 301, End_SMLMN = 340;
		public const int Start_F4 = 1201, End_F4 = 1333;


		/// <summary>
		/// Получить типы аварий в зависимости от выбранного типа оборудования
		/// </summary>
		public static List<AlarmTypes> GetAvailableTypes(SmpIdentify ident, bool onlyanalog)
		{
			// Stays empty when ident is null or when the device matches none of the branches
			// below.
			List<AlarmTypes> lres = new List<AlarmTypes>();
			if (ident != null)
			{
				CIdentification id = ident.Identifycation;
				// out_cnt and in_cnt are read only by the MARKA187 branch.
				int out_cnt = id.GetMaxOutputs();
				int in_cnt = id.GetMaxInput();
				// Branch order matters: a device that matches several types takes only the first
				// matching branch, so MARKA197_F8_UNI is handled here and never reaches the
				// MARKA197 branch.
				if (ident.IsUniArch)
				{
					// Limits on the trailing index kept for names starting with "UNIU" (outCnt)
					// and "UNII" (gropCnt); devices not listed below keep 4 of each.
					int outCnt = 4;
					int gropCnt = 4;

					if(CIdentification.isDeviceType(id, EDeviceType.MARKA199_F8_1ABC, EDeviceType.MARKA199_F8_1DEZ, EDeviceType.MARKA199_F8_1FIZ, EDeviceType.MARKA197_F8_UNI))
					{
						outCnt = 3;
						gropCnt = 3;
					}
					else if (CIdentification.isDeviceType(id, EDeviceType.MARKA188_1ABC))
					{
						outCnt = 1;
						gropCnt = 2;
					}
					else if (CIdentification.isDeviceType(id, EDeviceType.MARKA188_1DEZ))
					{
						outCnt = 1;
						gropCnt = 4;
					}
					else if (CIdentification.isDeviceType(id, EDeviceType.MARKA188_1FIZ))
					{
						outCnt = 1;
						gropCnt = 8;
					}



					// Visits every code from 1201 to 1333 inclusive, 133 values in all, whether or
					// not it has a named member.
					for (int q = AlarmsTypes.Start_F4; q <= AlarmsTypes.End_F4; q++)
					{
						AlarmsTypes.AlarmTypes alarm = (AlarmsTypes.AlarmTypes)q;
						string str = alarm.ToString();
						int n;
						// Only a trailing digit 0–7 triggers the prefix limits. For example, with
						// outCnt 1 a name starting "UNIU" and ending in 2 is skipped, while one
						// ending in 0 is kept. Names without a trailing digit are always added,
						// and so are unnamed codes: their ToString is the number, which never
						// starts with "UNIU" or "UNII".
						if (int.TryParse(str.Substring(str.Length - 1, 1), out n) && n < 8)
						{
							if(str.StartsWith("UNIU") && n >= outCnt)
							{
								continue;
							}
							else if (str.StartsWith("UNII") && n >= gropCnt)
							{
								continue;
							}

						}

						lres.Add(alarm);
					}
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA187))
				{
					if (!onlyanalog)
					{
						// Clamps each count to at most 16, because out_cnt + 200 > 216 means
						// out_cnt > 16. Outputs then fill codes 201–216 and inputs fill 217–232,
						// the range that isNRC tests. For example, out_cnt 20 becomes 16 and
						// yields codes 201–216. Zero or negative counts add nothing.
						if (out_cnt + 200 > 216) out_cnt = 16;
						if (in_cnt + 216 > 232) in_cnt = 16;

						for (int n = 201; n < 201 + out_cnt; n++) lres.Add((AlarmsTypes.AlarmTypes)n); //Out_DI
						for (int n = 217; n < 217 + in_cnt; n++) lres.Add((AlarmsTypes.AlarmTypes)n);
					}
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA144FIZ))
				{
					// Adds the whole SMC block except code 404, then prunes it. List.Remove only
					// returns false for a member that is absent, so removing something not in the
					// list is harmless.
					for (int q = Start_SMC; q <= End_SMC; q++)
						if (q != 404)//  аварий Aкт- Q-     Aвек+ Qвек-
							lres.Add((AlarmsTypes.AlarmTypes)q);

					lres.Remove(AlarmsTypes.AlarmTypes.pst_3);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_3);

					// A device that also matches MARKA188_8N loses the pst/plt 0–2 alarms as well
					// and, as checked below, gets no external inputs.
					if (ident.Identifycation.isDeviceType(EDeviceType.MARKA188_8N))
					{
						lres.Remove(AlarmsTypes.AlarmTypes.pst_0);
						lres.Remove(AlarmsTypes.AlarmTypes.pst_1);
						lres.Remove(AlarmsTypes.AlarmTypes.pst_2);
						lres.Remove(AlarmsTypes.AlarmTypes.plt_0);
						lres.Remove(AlarmsTypes.AlarmTypes.plt_1);
						lres.Remove(AlarmsTypes.AlarmTypes.plt_2);
					}

					//добавить внешние входы и модель 	D0;  D1;  D2;  D3; 
					if (!onlyanalog && !ident.Identifycation.isDeviceType(EDeviceType.MARKA188_8N))
					{
						// The external inputs are appended after the analog block, so they come
						// last in the result.
						lres.Add(AlarmsTypes.AlarmTypes.b0);
						lres.Add(AlarmsTypes.AlarmTypes.b1);
						lres.Add(AlarmsTypes.AlarmTypes.b2);
						lres.Add(AlarmsTypes.AlarmTypes.b3);
						lres.Add(AlarmsTypes.AlarmTypes.b15);
					}

				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA535_3zag))
				{
					// Same starting block as above, but with a much larger set of removals,
					// including the Analog member.
					for (int q = Start_SMC; q <= End_SMC; q++)
						if (q != 404)//  аварий Aкт- Q-     Aвек+ Qвек-
							lres.Add((AlarmsTypes.AlarmTypes)q);

					lres.Remove(AlarmsTypes.AlarmTypes.uLL_3);
					lres.Remove(AlarmsTypes.AlarmTypes.uLN_3);
					lres.Remove(AlarmsTypes.AlarmTypes.iL_3);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_0);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_1);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_2);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_3);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_4);
					lres.Remove(AlarmsTypes.AlarmTypes.D_0);
					lres.Remove(AlarmsTypes.AlarmTypes.D_1);
					lres.Remove(AlarmsTypes.AlarmTypes.D_2);
					lres.Remove(AlarmsTypes.AlarmTypes.D_3);
					lres.Remove(AlarmsTypes.AlarmTypes.D_4);
					lres.Remove(AlarmsTypes.AlarmTypes.S_3);
					lres.Remove(AlarmsTypes.AlarmTypes.iTHD_3);
					lres.Remove(AlarmsTypes.AlarmTypes.uTHD_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_0);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_1);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_2);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_3);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_0);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_1);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_2);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pwr_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_0);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_1);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_2);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_4);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_0);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_1);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_2);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_3);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_4);
					lres.Remove(AlarmsTypes.AlarmTypes.var_3);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_0);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_1);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_2);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_3);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_4);

					lres.Remove(AlarmsTypes.AlarmTypes.Analog);
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA186_transformer))
				{
					// Same block without 404; only pst and plt are removed, and only two external
					// inputs are added.
					for (int q = Start_SMC; q <= End_SMC; q++)
						if (q != 404)//  аварий Aкт- Q-     Aвек+ Qвек-
							lres.Add((AlarmsTypes.AlarmTypes)q);

					lres.Remove(AlarmsTypes.AlarmTypes.plt_0);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_1);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_2);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_0);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_1);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_2);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_3);

					//добавить внешние входы и модель 	D0;  D1;  D2;  D3; 
					if (!onlyanalog)
					{
						lres.Add(AlarmsTypes.AlarmTypes.b0);
						lres.Add(AlarmsTypes.AlarmTypes.b1);
					}


				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA197))
				{
					// Unlike the other branches, the external inputs are added before the analog
					// block, so they head the list.
					if (!onlyanalog)
					{
						lres.Add(AlarmsTypes.AlarmTypes.b0);
						lres.Add(AlarmsTypes.AlarmTypes.b1);
						lres.Add(AlarmsTypes.AlarmTypes.b2);
						lres.Add(AlarmsTypes.AlarmTypes.b3);
						lres.Add(AlarmsTypes.AlarmTypes.b15);
						lres.Add(AlarmsTypes.AlarmTypes.b14);
					}
					for (int q = Start_SMC; q <= End_SMC; q++)
						if (q != 404)//  аварий Aкт- Q-     Aвек+ Qвек-
							lres.Add((AlarmsTypes.AlarmTypes)q);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_0);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_1);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_2);
					lres.Remove(AlarmsTypes.AlarmTypes.plt_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_0);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_1);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_2);
					lres.Remove(AlarmsTypes.AlarmTypes.pst_3);
					lres.Remove(AlarmsTypes.AlarmTypes.uLL_3);
					lres.Remove(AlarmsTypes.AlarmTypes.uLN_3);
					lres.Remove(AlarmsTypes.AlarmTypes.iL_3);
					lres.Remove(AlarmsTypes.AlarmTypes.PF_3);
					lres.Remove(AlarmsTypes.AlarmTypes.D_3);
					lres.Remove(AlarmsTypes.AlarmTypes.CosFi_3);
					lres.Remove(AlarmsTypes.AlarmTypes.iTHD_3);
					lres.Remove(AlarmsTypes.AlarmTypes.uTHD_3);
					lres.Remove(AlarmsTypes.AlarmTypes.var_3);
					lres.Remove(AlarmsTypes.AlarmTypes.varfh_3);
					lres.Remove(AlarmsTypes.AlarmTypes.S_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_3);
					lres.Remove(AlarmsTypes.AlarmTypes.pwr_3);
					
					// The F8 variant is pruned further, leaving mostly the index-0 and
					// index-3-free members of each quantity family.
					if (CIdentification.isDeviceType(id, EDeviceType.MARKA197_F8))
                    {
						lres.Remove(AlarmsTypes.AlarmTypes.uLL_1);
						lres.Remove(AlarmsTypes.AlarmTypes.uLL_2);
						lres.Remove(AlarmsTypes.AlarmTypes.uLN_1);
						lres.Remove(AlarmsTypes.AlarmTypes.uLN_2);
						lres.Remove(AlarmsTypes.AlarmTypes.iL_1);
						lres.Remove(AlarmsTypes.AlarmTypes.iL_2);
						lres.Remove(AlarmsTypes.AlarmTypes.iL_4);
						lres.Remove(AlarmsTypes.AlarmTypes.PF_1);
						lres.Remove(AlarmsTypes.AlarmTypes.PF_2);
						lres.Remove(AlarmsTypes.AlarmTypes.PF_4);
						lres.Remove(AlarmsTypes.AlarmTypes.D_1);
						lres.Remove(AlarmsTypes.AlarmTypes.D_2);
						lres.Remove(AlarmsTypes.AlarmTypes.D_4);
						lres.Remove(AlarmsTypes.AlarmTypes.CosFi_1);
						lres.Remove(AlarmsTypes.AlarmTypes.CosFi_2);
						lres.Remove(AlarmsTypes.AlarmTypes.CosFi_4);
						lres.Remove(AlarmsTypes.AlarmTypes.iTHD_1);
						lres.Remove(AlarmsTypes.AlarmTypes.iTHD_2);
						lres.Remove(AlarmsTypes.AlarmTypes.uTHD_1);
						lres.Remove(AlarmsTypes.AlarmTypes.uTHD_2);
						lres.Remove(AlarmsTypes.AlarmTypes.var_1);
						lres.Remove(AlarmsTypes.AlarmTypes.var_2);
						lres.Remove(AlarmsTypes.AlarmTypes.var_4);
						lres.Remove(AlarmsTypes.AlarmTypes.varfh_1);
						lres.Remove(AlarmsTypes.AlarmTypes.varfh_2);
						lres.Remove(AlarmsTypes.AlarmTypes.varfh_4);
						lres.Remove(AlarmsTypes.AlarmTypes.S_1);
						lres.Remove(AlarmsTypes.AlarmTypes.S_2);
						lres.Remove(AlarmsTypes.AlarmTypes.S_4);
						lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_1);
						lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_2);
						lres.Remove(AlarmsTypes.AlarmTypes.pwrfh_4);
						lres.Remove(AlarmsTypes.AlarmTypes.pwr_1);
						lres.Remove(AlarmsTypes.AlarmTypes.pwr_2);
						lres.Remove(AlarmsTypes.AlarmTypes.pwr_4);

					}

					// These two are appended regardless of onlyanalog and after all removals, so
					// the removals above cannot drop them.
					lres.Add(AlarmsTypes.AlarmTypes.AnalogO_0);
					lres.Add(AlarmsTypes.AlarmTypes.AnalogI_0);
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA560))
				{
					// Only the SMLMN block (301–340), with nothing removed.
					for (int q = Start_SMLMN; q <= End_SMLMN; q++) lres.Add((AlarmsTypes.AlarmTypes)q);
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA180_UZ))
				{
					for (int q = Start_SMYZ; q <= End_SMYZ; q++) lres.Add((AlarmsTypes.AlarmTypes)q);
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA192_IV02))
				{
					// Adds the 14 codes 823–836, which lie inside the NOVAR block, only when
					// discrete alarms are wanted; the named NOVAR members below are added either
					// way.
					if (!onlyanalog)
						for (int n = 823; n < 837; n++) lres.Add((AlarmsTypes.AlarmTypes)n);

					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_fiC); //"Отклонение cosF1"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_CosFi); //"Отклонение  взятого cosF1"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_uC); //"Отклонение  базового U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_u50C); // "Отклонение  базового 45 об.U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_frC); // "Отклонение  базового F"			
					// The x4 and x8 variants get every named member here except NOVAR_Input.
					if (!ident.Identifycation.isDeviceType(EDeviceType.MARKA192_IV02x4, EDeviceType.MARKA192_IV02x8))
						lres.Add(AlarmsTypes.AlarmTypes.NOVAR_Input); // "Переход на 1:1:1

					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_iC); // "Отклонение  базового I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_i50C); // "Отклонение  базового 45 об.I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_iIC); // "Отклонение  базового I max "
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_iRC); // "Отклонение  базового I %"			
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_deltaIC);// "Отклонение  базового dI"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_ThdIC); //"Отклонение  базового THDI"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_ThdUC); //"Отклонение  базового THDU"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_chlC); //"Отклонение  базового Ч нагрузки"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_TC); //"Отклонение  базового T"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_S3PC); //"Отклонение  базового Sтрёхфазной"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_Sfh3PC); //"Отклонение  базового Sтрх.факт."
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_Qfh3PC); //"Отклонение  базового Qтрх.факт."
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_Pfh3PC); //"Отклонение  базового Pтрх.факт."
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI3); //"Отклонение  базового 3-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI5);// "Отклонение  базового 5-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI7); //"Отклонение  базового 7-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI9); //"Отклонение  базового 9-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI11); //"Отклонение  базового 11-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI13); //"Отклонение  базового 13-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI15); //"Отклонение  базового 15-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI17); //"Отклонение  базового 17-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmI19); //"Отклонение  базового 19-й гармоники I"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU3); //"Отклонение  базового 3-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU5); //"Отклонение  базового 5-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU7); //"Отклонение  базового 7-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU9); //"Отклонение  базового 9-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU11); //"Отклонение  базового 11-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU13); //"Отклонение  базового 13-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU15); //"Отклонение  базового 15-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU17); //"Отклонение  базового 17-й гармоники U"
					lres.Add(AlarmsTypes.AlarmTypes.NOVAR_HarmU19); //"Отклонение  базового 19-й гармоники U"
				}
				else if (ident.Identifycation.isDeviceType(EDeviceType.MARKA151, EDeviceType.MARKA151_M))
				{
					// Both MARKA151 kinds get just the three SMD codes 701–703.
					for (int q = Start_SMD; q <= End_SMD; q++) lres.Add((AlarmsTypes.AlarmTypes)q);
				}
			}
			return lres;
		}

		/// <summary>
		/// Функция округления чисел и приведения чисел к типам U I F_  
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string FormatFloat(float value, ref string quant)
		{
			// Keeps "-" only in the NaN / negative-infinity case; every other path assigns a
			// formatted number.
			string res = "";
			// Prefix step: 3 = G, 2 = M, 1 = k, −1 = m, 0 = none; read by the switch below.
			int magnifier = 0;
			// The en-US culture makes the decimal separator a point regardless of the current
			// thread culture.
			System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");

			// NaN and negative infinity format as "-" and leave quant unchanged, since magnifier
			// stays 0.
			if (!float.IsNaN(value) && !float.IsNegativeInfinity(value))
			{
				// Scaling happens only when quant is non-empty, is not "-" or "%", and contains no
				// degree sign. For example, 2500000 with "V" becomes 2.5 with magnifier 2, giving
				// "2.500" and "MV". Otherwise the value keeps its magnitude.
				if (Math.Abs(value) >= 1000 * 1000 * 1000 && !string.IsNullOrEmpty(quant) && quant != "-" && quant != "%" && !quant.Contains("°"))
				{
					value = value / (1000 * 1000 * 1000);
					magnifier = 3;
				}
				else if (Math.Abs(value) >= 1000 * 1000 && !string.IsNullOrEmpty(quant) && quant != "-" && quant != "%" && !quant.Contains("°"))
				{
					value = value / (1000 * 1000);
					magnifier = 2;
				}
				else if (Math.Abs(value) >= 1000 && !string.IsNullOrEmpty(quant) && quant != "-" && quant != "%" && !quant.Contains("°"))
				{
					value = value / 1000;
					magnifier = 1;
				}
				else if (Math.Abs(value) <= 0.001 && !string.IsNullOrEmpty(quant) && quant != "-" && quant != "%" && !quant.Contains("°"))
				{
					value = value * 1000;
					magnifier = -1;
				}
				else
				{
					magnifier = 0;
				}

				// Decimal places shrink as magnitude grows: below 10 three, below 100 two, below
				// 1000 one, otherwise none. For example, 45.678 gives "45.68". Values of 1000 or
				// more reach the last case only when quant blocked the scaling, e.g. 1234.4 with
				// "%" gives "1234".
				if (Math.Abs(value) < 10.0f)
					res = string.Format(ci, "{0:0.000}", value);
				else if (Math.Abs(value) < 100.0f)
					res = string.Format(ci, "{0:0.00}", value);
				else if (Math.Abs(value) < 1000.0f)
					res = string.Format(ci, "{0:0.0}", value);
				else
					res = string.Format(ci, "{0:0}", value);
			}
			else res = "-";

			// The prefix is written back into the caller's quant only when quant is non-empty; a
			// magnifier of 0 leaves it as it was.
			if (!string.IsNullOrEmpty(quant))
			{

				switch (magnifier)
				{
					case 1:
						quant = "k" + quant;
						break;
					case 2:
						quant = "M" + quant;
						break;
					case 3:
						quant = "G" + quant;
						break;
					case -1:
						quant = "m" + quant;
						break;
				}
			}

			return res;
		}


		/// <summary>
		/// Every and First map to the class's string members; any other value falls back to its
		/// enum name.
		/// </summary>
		public static string TriggerAtToString(TriggerAt etype)
		{
			switch (etype)
			{
				case TriggerAt.Every:
					return Every;
				case TriggerAt.First:
					return First;
				default:
					return etype.ToString();
			}
		}

		/// <summary>
		/// Plain string equality, so matching is exact and case-sensitive. Null, or any other text,
		/// gives Invalid, including the enum names that TriggerAtToString returns for values other
		/// than Every and First.
		/// </summary>
		public static TriggerAt StringToTriggerAt(string stype)
		{
			if (stype == Every) return TriggerAt.Every;
			if (stype == First) return TriggerAt.First;
			return TriggerAt.Invalid;
		}

		/// <summary>
		/// True for codes 201–204, for b15, or for the SMC block 401–471; &amp;&amp; binds tighter
		/// than ||, so the first test reads (201–204) or b15.
		/// </summary>
		public static bool isSMP(AlarmTypes etype)
		{
			if ((int)etype >= 201 && (int)etype <= 204 || etype == AlarmTypes.b15)
				return true;
			if ((int)etype >= Start_SMC && (int)etype <= End_SMC)
				return true;
			return false;
		}

		/// <summary>
		/// Tests the same 401–471 block as the SMC part of isSMP, without the 201–204 and b15
		/// codes.
		/// </summary>
		public static bool isSMC144(AlarmTypes etype)
		{
			if ((int)etype >= Start_SMC && (int)etype <= End_SMC)
				return true;
			return false;
		}

		public static bool isSMLMN(AlarmTypes etype)
		{
			if ((int)etype >= Start_SMLMN && (int)etype <= End_SMLMN)
				return true;
			return false;
		}

		/// <summary>
		/// 201–232 covers both the output codes (201–216) and the input codes (217–232) that the
		/// MARKA187 branch can produce.
		/// </summary>
		public static bool isNRC(AlarmTypes etype)
		{
			if ((int)etype >= 201 && (int)etype <= 232)
				return true;
			return false;
		}

		/// <summary>
		/// Inclusive 801–1156; this also includes the 823–836 codes added by the MARKA192_IV02
		/// branch.
		/// </summary>
		public static bool isNOVAR(AlarmTypes etype)
		{
			if ((int)etype >= Start_NOVAR && (int)etype <= End_NOVAR)
				return true;
			return false;
		}

		/// <summary>
		/// Inclusive 601–632, the same block the MARKA180_UZ branch adds in full.
		/// </summary>
		public static bool isSMYZ(AlarmTypes etype)
		{
			if ((int)etype >= Start_SMYZ && (int)etype <= End_SMYZ)
				return true;
			return false;
		}

		/// <summary>
		/// Inclusive 701–703, the block added for both MARKA151 kinds.
		/// </summary>
		public static bool isSMD(AlarmTypes etype)
		{
			if ((int)etype >= Start_SMD && (int)etype <= End_SMD)
				return true;
			return false;
		}
	}
}
