/*
 * Maps each device type to the list of alarm codes it can raise, and classifies alarm codes as
 * digital by their numeric value. GetAvailableTypesTest runs a single if/else-if chain on the
 * device type and builds a new list on each call. It adds contiguous integer ranges cast to
 * AlarmTypes and individually named members, then prunes the list with List.Remove. The onlyanalog
 * flag skips only the discrete blocks: the b-bits, 201–222 and 823–836. IsDigital accepts those
 * same two numeric blocks, so both methods rely on the same numeric layout of AlarmTypes. Both
 * methods are static and share no state.
 */
using QUADETOR.Lib;

namespace QUADETOR.Remoting.Structures
{
    public partial class AlarmsTypes
    {
        /// <summary>
        /// Decides from the underlying integer value alone, without regard to device. Any value
        /// outside the ranges returns false, including undefined or negative enum values.
        /// </summary>
        public static bool IsDigital(AlarmTypes type)
        {
            // Every bound is exclusive, so the accepted values are 201–299, 823–836, 923–936,
            // 1023–1036 and 1123–1136. For example, 836 is digital but 837 and 822 are not. The
            // last pair has no parentheses, but && binds tighter than || in C#, so it groups the
            // same way as the others.
            if (((int)type > 200 && (int)type < 300) || ((int)type > 822 && (int)type < 837) || ((int)type > 922 && (int)type < 937) || ((int)type > 1022 && (int)type < 1037) || (int)type > 1122 && (int)type < 1137)
            {
                return true;
            }
            return false;
        }
        //Возвращает лист всех возможных типов аварий для определённого типа прибора.
        //Если onlyanalog установлен в true, то возвращаются только аварии о снижении/повышении аналоговых величин
        public static System.Collections.Generic.List<AlarmTypes> GetAvailableTypesTest(EDeviceType devtyp, bool onlyanalog)
        {
            // Each call returns a new list, so callers can change it without affecting later
            // calls. A device type that matches no branch gets an empty list, not null.
            System.Collections.Generic.List<AlarmTypes> ret = new System.Collections.Generic.List<AlarmTypes>();

            // Both counts start at 6, which gives six codes per block in the monoblock branch. No
            // other branch reads these two locals.
            int templimit = 6;
            int threadlimit = 6;
            if (devtyp == EDeviceType.KOPM20MK3_MONOBLOCK)
            {
                //Аварии
                //b200-b215 (16)
                //b216-b231 (16)
                if (!onlyanalog)
                {
                    // Each test replaces a limit with 16 only when base plus limit would pass the
                    // end of its 16-value block, that is, when the limit exceeds 16. With the
                    // starting value the test is 206 > 216, which is false, so both limits stay 6.
                    if (templimit + 200 > 216)
                    {
                        templimit = 16;
                    }
                    if (threadlimit + 216 > 232)
                    {
                        threadlimit = 16;
                    }
                    // Both loops start one past the block base. With templimit 6 the condition is
                    // i < 207, which adds 201 through 206. The second loop adds 217 through 222 in
                    // the same way. All twelve values lie inside IsDigital's 201–299 range. With
                    // onlyanalog set, this branch returns an empty list.
                    for (int i = 201; i < 200 + 1 + templimit; i++)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                    for (int i = 217; i < 216 + 1 + threadlimit; i++)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                }
            }
            else if (devtyp == EDeviceType.UOMZ_PM_IVE)
            {
                //Аварии
                //b0-b3,b15 (5)
                //act401-act471, исключая act404 (72-1)
                if (!onlyanalog)
                {
                    // These five named bits are skipped when onlyanalog is true. The 401–471 block
                    // below is added for both flag values.
                    ret.Add(AlarmTypes.b0);
                    ret.Add(AlarmTypes.b1);
                    ret.Add(AlarmTypes.b2);
                    ret.Add(AlarmTypes.b3);
                    ret.Add(AlarmTypes.b15);
                }
                // Adds each integer from 401 through 471 except 404, 70 values in all. Each is
                // cast to AlarmTypes; a C# enum cast succeeds whether or not a member with that
                // value is declared.
                for (int i = 401; i <= 471; i++)
                {
                    if (i != 404)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                }
                //убираем лишние
                ret.Remove(AlarmTypes.pst_3);
                // List.Remove deletes the first matching entry and returns false, without
                // throwing, when the value is absent. A removal of a value the list does not hold
                // therefore has no effect.
                ret.Remove(AlarmTypes.plt_3);
            }
            else if (devtyp == EDeviceType.RGS40)
            {
                //Аварии
                for (int i = 401; i <= 471; i++)
                {
                    // Uses the same 401–471 block without 404 as the previous branch. No discrete
                    // bits are added and onlyanalog is never read, so both flag values give the
                    // same list.
                    if (i != 404)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                }
                //убираем лишние
                ret.Remove(AlarmTypes.uLL_3);
                // Strips the _3 entries of uLL, uLN, iL, S, iTHD, uTHD, pwr and var. It also
                // removes the PF, D, pst, plt, pwrfh, varfh and CosFi families in full, and
                // Analog. Only what is left of the 401–471 block is returned.
                ret.Remove(AlarmTypes.uLN_3);
                ret.Remove(AlarmTypes.iL_3);
                ret.Remove(AlarmTypes.PF_0);
                ret.Remove(AlarmTypes.PF_1);
                ret.Remove(AlarmTypes.PF_2);
                ret.Remove(AlarmTypes.PF_3);
                ret.Remove(AlarmTypes.PF_4);
                ret.Remove(AlarmTypes.D_0);
                ret.Remove(AlarmTypes.D_1);
                ret.Remove(AlarmTypes.D_2);
                ret.Remove(AlarmTypes.D_3);
                ret.Remove(AlarmTypes.D_4);
                ret.Remove(AlarmTypes.S_3);
                ret.Remove(AlarmTypes.iTHD_3);
                ret.Remove(AlarmTypes.uTHD_3);
                ret.Remove(AlarmTypes.pst_0);
                ret.Remove(AlarmTypes.pst_1);
                ret.Remove(AlarmTypes.pst_2);
                ret.Remove(AlarmTypes.pst_3);
                ret.Remove(AlarmTypes.plt_0);
                ret.Remove(AlarmTypes.plt_1);
                ret.Remove(AlarmTypes.plt_2);
                ret.Remove(AlarmTypes.plt_3);
                ret.Remove(AlarmTypes.pwr_3);
                ret.Remove(AlarmTypes.pwrfh_0);
                ret.Remove(AlarmTypes.pwrfh_1);
                ret.Remove(AlarmTypes.pwrfh_2);
                ret.Remove(AlarmTypes.pwrfh_3);
                ret.Remove(AlarmTypes.pwrfh_4);
                ret.Remove(AlarmTypes.varfh_0);
                ret.Remove(AlarmTypes.varfh_1);
                ret.Remove(AlarmTypes.varfh_2);
                ret.Remove(AlarmTypes.varfh_3);
                ret.Remove(AlarmTypes.varfh_4);
                ret.Remove(AlarmTypes.var_3);
                ret.Remove(AlarmTypes.CosFi_0);
                ret.Remove(AlarmTypes.CosFi_1);
                ret.Remove(AlarmTypes.CosFi_2);
                ret.Remove(AlarmTypes.CosFi_3);
                ret.Remove(AlarmTypes.CosFi_4);
                ret.Remove(AlarmTypes.Analog);
            }
            else if (devtyp == EDeviceType.BlokSIMZK_MONOBLOCK || devtyp == EDeviceType.BlokSIM_ZK)
            {
                //Аварии
                //b0-b3,b15,b14 (6)
                if (!onlyanalog)
                {
                    // Adds b14 on top of the five bits used for UOMZ_PM_IVE, again only when
                    // onlyanalog is false.
                    ret.Add(AlarmTypes.b0);
                    ret.Add(AlarmTypes.b1);
                    ret.Add(AlarmTypes.b2);
                    ret.Add(AlarmTypes.b3);
                    ret.Add(AlarmTypes.b15);
                    ret.Add(AlarmTypes.b14);
                }
                // Both block variants share this 401–471 block. It is added whatever the value of
                // onlyanalog.
                for (int i = 401; i <= 471; i++)
                {
                    if (i != 404)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                }
                // These removals apply to both block variants. The pst and plt families are
                // removed entirely; for the other listed families only the _3 entry is dropped.
                ret.Remove(AlarmTypes.plt_0);
                ret.Remove(AlarmTypes.plt_1);
                ret.Remove(AlarmTypes.plt_2);
                ret.Remove(AlarmTypes.plt_3);
                ret.Remove(AlarmTypes.pst_0);
                ret.Remove(AlarmTypes.pst_1);
                ret.Remove(AlarmTypes.pst_2);
                ret.Remove(AlarmTypes.pst_3);
                ret.Remove(AlarmTypes.uLL_3);
                ret.Remove(AlarmTypes.uLN_3);
                ret.Remove(AlarmTypes.iL_3);
                ret.Remove(AlarmTypes.PF_3);
                ret.Remove(AlarmTypes.D_3);
                ret.Remove(AlarmTypes.CosFi_3);
                ret.Remove(AlarmTypes.iTHD_3);
                ret.Remove(AlarmTypes.uTHD_3);
                ret.Remove(AlarmTypes.var_3);
                ret.Remove(AlarmTypes.varfh_3);
                ret.Remove(AlarmTypes.S_3);
                ret.Remove(AlarmTypes.pwrfh_3);
                ret.Remove(AlarmTypes.pwr_3);
                //для старого блока. Если нельзя выдавать 4е направление
                if (devtyp == EDeviceType.BlokSIM_ZK)
                {
                    // Runs only for BlokSIM_ZK and removes the _1, _2 and, where listed, _4
                    // entries of the measurement families. No _0 entry is removed, so any _0
                    // entries added above remain for this variant.
                    ret.Remove(AlarmTypes.uLL_1);
                    ret.Remove(AlarmTypes.uLL_2);
                    ret.Remove(AlarmTypes.uLN_1);
                    ret.Remove(AlarmTypes.uLN_2);
                    ret.Remove(AlarmTypes.iL_1);
                    ret.Remove(AlarmTypes.iL_2);
                    ret.Remove(AlarmTypes.iL_4);
                    ret.Remove(AlarmTypes.PF_1);
                    ret.Remove(AlarmTypes.PF_2);
                    ret.Remove(AlarmTypes.PF_4);
                    ret.Remove(AlarmTypes.D_1);
                    ret.Remove(AlarmTypes.D_2);
                    ret.Remove(AlarmTypes.D_4);
                    ret.Remove(AlarmTypes.CosFi_1);
                    ret.Remove(AlarmTypes.CosFi_2);
                    ret.Remove(AlarmTypes.CosFi_4);
                    ret.Remove(AlarmTypes.iTHD_1);
                    ret.Remove(AlarmTypes.iTHD_2);
                    ret.Remove(AlarmTypes.uTHD_1);
                    ret.Remove(AlarmTypes.uTHD_2);
                    ret.Remove(AlarmTypes.var_1);
                    ret.Remove(AlarmTypes.var_2);
                    ret.Remove(AlarmTypes.var_4);
                    ret.Remove(AlarmTypes.varfh_1);
                    ret.Remove(AlarmTypes.varfh_2);
                    ret.Remove(AlarmTypes.varfh_4);
                    ret.Remove(AlarmTypes.S_1);
                    ret.Remove(AlarmTypes.S_2);
                    ret.Remove(AlarmTypes.S_4);
                    ret.Remove(AlarmTypes.pwrfh_1);
                    ret.Remove(AlarmTypes.pwrfh_2);
                    ret.Remove(AlarmTypes.pwrfh_4);
                    ret.Remove(AlarmTypes.pwr_1);
                    ret.Remove(AlarmTypes.pwr_2);
                    ret.Remove(AlarmTypes.pwr_4);

                }
                //Для обоих блоков - есть аналоговые датчики
                ret.Add(AlarmTypes.AnalogO_0);
                // This entry and AnalogO_0 just above are appended after all removals, so none of
                // the Remove calls can drop them. Both are added whatever the value of onlyanalog.
                ret.Add(AlarmTypes.AnalogI_0);
            }
            else if (devtyp == EDeviceType.BTR_SMLMN_BdN || devtyp == EDeviceType.BTR_SMLMN || devtyp == EDeviceType.BL_V_Ex_MONOBLOCK)
            {
                // The range includes both Start_SMLMN and End_SMLMN. onlyanalog is ignored, so all
                // three device types in this condition get the same list.
                for (int i = Start_SMLMN; i <= End_SMLMN; i++)
                {
                    ret.Add((AlarmTypes)i);
                }
            }
            else if (devtyp == EDeviceType.BL_SMYZ)
            {
                // Adds the inclusive range from Start_SMYZ to End_SMYZ, with onlyanalog ignored,
                // in the same way as the SMLMN group.
                for (int i = Start_SMYZ; i <= End_SMYZ; i++)
                {
                    ret.Add((AlarmTypes)i);
                }
            }
            else if (devtyp == EDeviceType.BL_NOVAR || devtyp == EDeviceType.NOVAR_320)
            {
                if (!onlyanalog)
                {
                    // The condition i < 837 gives 823 through 836, 14 values, which is exactly
                    // IsDigital's second range. These are the only entries this branch skips when
                    // onlyanalog is true.
                    for (int i = 823; i < 837; i++)
                    {
                        ret.Add((AlarmTypes)i);
                    }
                }
                // The named base entries below are added for both device types and for either
                // value of onlyanalog.
                ret.Add(AlarmTypes.NOVAR_fiC);
                ret.Add(AlarmTypes.NOVAR_CosFi);
                ret.Add(AlarmTypes.NOVAR_uC);
                ret.Add(AlarmTypes.NOVAR_u50C);
                ret.Add(AlarmTypes.NOVAR_frC);
                ret.Add(AlarmTypes.NOVAR_iC);
                ret.Add(AlarmTypes.NOVAR_i50C);
                ret.Add(AlarmTypes.NOVAR_iIC);
                ret.Add(AlarmTypes.NOVAR_iRC);
                ret.Add(AlarmTypes.NOVAR_deltaIC);
                ret.Add(AlarmTypes.NOVAR_ThdIC);
                ret.Add(AlarmTypes.NOVAR_ThdUC);
                ret.Add(AlarmTypes.NOVAR_chlC);
                ret.Add(AlarmTypes.NOVAR_TC);
                ret.Add(AlarmTypes.NOVAR_S3PC);
                ret.Add(AlarmTypes.NOVAR_Sfh3PC);
                ret.Add(AlarmTypes.NOVAR_Qfh3PC);
                ret.Add(AlarmTypes.NOVAR_Pfh3PC);
                ret.Add(AlarmTypes.NOVAR_HarmI3);
                ret.Add(AlarmTypes.NOVAR_HarmI5);
                ret.Add(AlarmTypes.NOVAR_HarmI7);
                ret.Add(AlarmTypes.NOVAR_HarmI9);
                ret.Add(AlarmTypes.NOVAR_HarmI11);
                ret.Add(AlarmTypes.NOVAR_HarmI13);
                ret.Add(AlarmTypes.NOVAR_HarmI15);
                ret.Add(AlarmTypes.NOVAR_HarmI17);
                ret.Add(AlarmTypes.NOVAR_HarmI19);
                ret.Add(AlarmTypes.NOVAR_HarmU3);
                ret.Add(AlarmTypes.NOVAR_HarmU5);
                ret.Add(AlarmTypes.NOVAR_HarmU7);
                ret.Add(AlarmTypes.NOVAR_HarmU9);
                ret.Add(AlarmTypes.NOVAR_HarmU11);
                ret.Add(AlarmTypes.NOVAR_HarmU13);
                ret.Add(AlarmTypes.NOVAR_HarmU15);
                ret.Add(AlarmTypes.NOVAR_HarmU17);
                ret.Add(AlarmTypes.NOVAR_HarmU19);

                if (devtyp == EDeviceType.NOVAR_320)
                {
                    // Only NOVAR_320 receives the three indexed sets, _1, _2 and _3. They are
                    // appended after the base set, so for the same flag a NOVAR_320 list starts
                    // with exactly the entries of a BL_NOVAR list.
                    ret.Add(AlarmTypes.NOVAR_1_fiC);
                    ret.Add(AlarmTypes.NOVAR_1_CosFi);
                    ret.Add(AlarmTypes.NOVAR_1_uC);
                    ret.Add(AlarmTypes.NOVAR_1_u50C);
                    ret.Add(AlarmTypes.NOVAR_1_iC);
                    ret.Add(AlarmTypes.NOVAR_1_i50C);
                    ret.Add(AlarmTypes.NOVAR_1_iIC);
                    ret.Add(AlarmTypes.NOVAR_1_iRC);
                    ret.Add(AlarmTypes.NOVAR_1_ThdIC);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI3);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI5);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI7);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI9);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI11);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI13);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI15);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI17);
                    ret.Add(AlarmTypes.NOVAR_1_HarmI19);

                    ret.Add(AlarmTypes.NOVAR_2_fiC);
                    ret.Add(AlarmTypes.NOVAR_2_CosFi);
                    ret.Add(AlarmTypes.NOVAR_2_uC);
                    ret.Add(AlarmTypes.NOVAR_2_u50C);
                    ret.Add(AlarmTypes.NOVAR_2_iC);
                    ret.Add(AlarmTypes.NOVAR_2_i50C);
                    ret.Add(AlarmTypes.NOVAR_2_iIC);
                    ret.Add(AlarmTypes.NOVAR_2_iRC);
                    ret.Add(AlarmTypes.NOVAR_2_ThdIC);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI3);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI5);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI7);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI9);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI11);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI13);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI15);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI17);
                    ret.Add(AlarmTypes.NOVAR_2_HarmI19);

                    ret.Add(AlarmTypes.NOVAR_3_fiC);
                    ret.Add(AlarmTypes.NOVAR_3_CosFi);
                    ret.Add(AlarmTypes.NOVAR_3_uC);
                    ret.Add(AlarmTypes.NOVAR_3_u50C);
                    ret.Add(AlarmTypes.NOVAR_3_iC);
                    ret.Add(AlarmTypes.NOVAR_3_i50C);
                    ret.Add(AlarmTypes.NOVAR_3_iIC);
                    ret.Add(AlarmTypes.NOVAR_3_iRC);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI3);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI5);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI7);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI9);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI11);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI13);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI15);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI17);
                    ret.Add(AlarmTypes.NOVAR_3_HarmI19);
                }
            }
            else if (devtyp == EDeviceType.SMD || devtyp == EDeviceType.SMD_L)
            {
                // Adds the inclusive range from Start_SMD to End_SMD for both SMD device types,
                // with onlyanalog ignored.
                for (int i = Start_SMD; i <= End_SMD; i++)
                {
                    ret.Add((AlarmTypes)i);
                }
            }
            // Entries stay in insertion order. The List.Remove calls do not change the relative
            // order of the entries that remain.
            return ret;
        }
    }
}
