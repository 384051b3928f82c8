using DevExpress.Xpo;

namespace ENVIS.Model
{
	/// <summary>
	/// Parametry mìøení PQ (limity)
	/// </summary>
    public class SmpPQSettingsDB : QUADETOR.Structures.SMP.SmpPqSettings
	{
        #region id
        private int _Id;
		/// <summary>
		/// Klíè v databázi pro SmpPQSettingsDB
		/// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set
            {
                // Stores the value as given, with no range check and no change notification raised
                // from this class.
                _Id = value;
            }
        } 
        #endregion

        #region ArrayParam
        /// <summary> specifikuje max. povolené procentu¾ní zastoupení jednotlivých tøíd odchylek. </summary>
        public ushort dU_tridyOdchylek0 { get { return dU_diffClasses[0]; } set { if (dU_diffClasses == null) dU_diffClasses = new ushort[4]; dU_diffClasses[0] = value; } }
        /// <summary> specifikuje max. povolené procentu¾ní zastoupení jednotlivých tøíd odchylek. </summary>
        public ushort dU_tridyOdchylek1 { get { return dU_diffClasses[1]; } set { if (dU_diffClasses == null) dU_diffClasses = new ushort[4]; dU_diffClasses[1] = value; } }
        /// <summary> specifikuje max. povolené procentu¾ní zastoupení jednotlivých tøíd odchylek. </summary>
        public ushort dU_tridyOdchylek2 { get { return dU_diffClasses[2]; } set { if (dU_diffClasses == null) dU_diffClasses = new ushort[4]; dU_diffClasses[2] = value; } }
        /// <summary> specifikuje max. povolené procentu¾ní zastoupení jednotlivých tøíd odchylek. </summary>
        public ushort dU_tridyOdchylek3 { get { return dU_diffClasses[3]; } set { if (dU_diffClasses == null) dU_diffClasses = new ushort[4]; dU_diffClasses[3] = value; } }

        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit0 { get { return harm_Limit[0]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[0] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit1 { get { return harm_Limit[1]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[1] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit2 { get { return harm_Limit[2]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[2] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit3 { get { return harm_Limit[3]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[3] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit4 { get { return harm_Limit[4]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[4] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit5 { get { return harm_Limit[5]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[5] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit6 { get { return harm_Limit[6]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[6] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit7 { get { return harm_Limit[7]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[7] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit8 { get { return harm_Limit[8]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[8] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit9 { get { return harm_Limit[9]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[9] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit10 { get { return harm_Limit[10]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[10] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit11 { get { return harm_Limit[11]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[11] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit12 { get { return harm_Limit[12]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[12] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit13 { get { return harm_Limit[13]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[13] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit14 { get { return harm_Limit[14]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[14] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit15 { get { return harm_Limit[15]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[15] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit16 { get { return harm_Limit[16]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[16] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit17 { get { return harm_Limit[17]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[17] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit18 { get { return harm_Limit[18]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[18] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit19 { get { return harm_Limit[19]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[19] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit20 { get { return harm_Limit[20]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[20] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit21 { get { return harm_Limit[21]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[21] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit22 { get { return harm_Limit[22]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[22] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit23 { get { return harm_Limit[23]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[23] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit24 { get { return harm_Limit[24]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[24] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit25 { get { return harm_Limit[25]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[25] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit26 { get { return harm_Limit[26]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[26] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit27 { get { return harm_Limit[27]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[27] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit28 { get { return harm_Limit[28]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[28] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit29 { get { return harm_Limit[29]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[29] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit30 { get { return harm_Limit[30]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[30] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit31 { get { return harm_Limit[31]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[31] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit32 { get { return harm_Limit[32]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[32] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit33 { get { return harm_Limit[33]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[33] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit34 { get { return harm_Limit[34]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[34] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit35 { get { return harm_Limit[35]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[35] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit36 { get { return harm_Limit[36]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[36] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit37 { get { return harm_Limit[37]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[37] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit38 { get { return harm_Limit[38]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[38] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit39 { get { return harm_Limit[39]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[39] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit40 { get { return harm_Limit[40]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[40] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit41 { get { return harm_Limit[41]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[41] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit42 { get { return harm_Limit[42]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[42] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit43 { get { return harm_Limit[43]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[43] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit44 { get { return harm_Limit[44]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[44] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit45 { get { return harm_Limit[45]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[45] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit46 { get { return harm_Limit[46]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[46] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit47 { get { return harm_Limit[47]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[47] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit48 { get { return harm_Limit[48]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[48] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit49 { get { return harm_Limit[49]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[49] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit50 { get { return harm_Limit[50]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[50] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit51 { get { return harm_Limit[51]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[51] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit52 { get { return harm_Limit[52]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[52] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit53 { get { return harm_Limit[53]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[53] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit54 { get { return harm_Limit[54]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[54] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit55 { get { return harm_Limit[55]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[55] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit56 { get { return harm_Limit[56]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[56] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit57 { get { return harm_Limit[57]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[57] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit58 { get { return harm_Limit[58]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[58] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit59 { get { return harm_Limit[59]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[59] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit60 { get { return harm_Limit[60]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[60] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit61 { get { return harm_Limit[61]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[61] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit62 { get { return harm_Limit[62]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[62] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort harm_Limit63 { get { return harm_Limit[63]; } set { if (harm_Limit == null) harm_Limit = new ushort[64]; harm_Limit[63] = value; } }

        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit0 { get { return interharm_Limit[0]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[0] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit1 { get { return interharm_Limit[1]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[1] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit2 { get { return interharm_Limit[2]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[2] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit3 { get { return interharm_Limit[3]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[3] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit4 { get { return interharm_Limit[4]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[4] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit5 { get { return interharm_Limit[5]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[5] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit6 { get { return interharm_Limit[6]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[6] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit7 { get { return interharm_Limit[7]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[7] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit8 { get { return interharm_Limit[8]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[8] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit9 { get { return interharm_Limit[9]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[9] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit10 { get { return interharm_Limit[10]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[10] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit11 { get { return interharm_Limit[11]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[11] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit12 { get { return interharm_Limit[12]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[12] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit13 { get { return interharm_Limit[13]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[13] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit14 { get { return interharm_Limit[14]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[14] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit15 { get { return interharm_Limit[15]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[15] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit16 { get { return interharm_Limit[16]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[16] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit17 { get { return interharm_Limit[17]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[17] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit18 { get { return interharm_Limit[18]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[18] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit19 { get { return interharm_Limit[19]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[19] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit20 { get { return interharm_Limit[20]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[20] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit21 { get { return interharm_Limit[21]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[21] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit22 { get { return interharm_Limit[22]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[22] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit23 { get { return interharm_Limit[23]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[23] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit24 { get { return interharm_Limit[24]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[24] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit25 { get { return interharm_Limit[25]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[25] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit26 { get { return interharm_Limit[26]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[26] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit27 { get { return interharm_Limit[27]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[27] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit28 { get { return interharm_Limit[28]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[28] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit29 { get { return interharm_Limit[29]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[29] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit30 { get { return interharm_Limit[30]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[30] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit31 { get { return interharm_Limit[31]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[31] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit32 { get { return interharm_Limit[32]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[32] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit33 { get { return interharm_Limit[33]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[33] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit34 { get { return interharm_Limit[34]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[34] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit35 { get { return interharm_Limit[35]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[35] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit36 { get { return interharm_Limit[36]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[36] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit37 { get { return interharm_Limit[37]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[37] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit38 { get { return interharm_Limit[38]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[38] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit39 { get { return interharm_Limit[39]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[39] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit40 { get { return interharm_Limit[40]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[40] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit41 { get { return interharm_Limit[41]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[41] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit42 { get { return interharm_Limit[42]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[42] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit43 { get { return interharm_Limit[43]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[43] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit44 { get { return interharm_Limit[44]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[44] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit45 { get { return interharm_Limit[45]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[45] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit46 { get { return interharm_Limit[46]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[46] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit47 { get { return interharm_Limit[47]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[47] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit48 { get { return interharm_Limit[48]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[48] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit49 { get { return interharm_Limit[49]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[49] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit50 { get { return interharm_Limit[50]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[50] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit51 { get { return interharm_Limit[51]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[51] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit52 { get { return interharm_Limit[52]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[52] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit53 { get { return interharm_Limit[53]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[53] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit54 { get { return interharm_Limit[54]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[54] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit55 { get { return interharm_Limit[55]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[55] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit56 { get { return interharm_Limit[56]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[56] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit57 { get { return interharm_Limit[57]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[57] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit58 { get { return interharm_Limit[58]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[58] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit59 { get { return interharm_Limit[59]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[59] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit60 { get { return interharm_Limit[60]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[60] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit61 { get { return interharm_Limit[61]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[61] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit62 { get { return interharm_Limit[62]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[62] = value; } }
        /// <summary> zadání procenta limitní harm. hodnoty vzhledem k jmenovité hodnotì UTN </summary>
        public ushort interharm_Limit63 { get { return interharm_Limit[63]; } set { if (interharm_Limit == null) interharm_Limit = new ushort[64]; interharm_Limit[63] = value; } }
        #endregion

        #region Konstuktor
        /// <summary>
        /// Parameterless constructor with no session. The arrays are left as the base constructor
        /// leaves them, so a numbered getter can be read only if the base allocated that array or a
        /// setter of the same group has already run.
        /// </summary>
        public SmpPQSettingsDB() { }
        /// <summary>
        /// Binds the object to the given XPO session through the base constructor. Nothing here
        /// allocates the arrays or assigns Id, so reads of numbered properties depend on what the
        /// base sets up.
        /// </summary>
        public SmpPQSettingsDB(DevExpress.Xpo.Session session) : base(session) { }
        /// <summary>
        /// Builds the object from a ByteArray and binds it to the session, all through the base
        /// constructor. This class adds no handling of its own, so the array lengths that the
        /// numbered properties index into are whatever the base produces.
        /// </summary>
        public SmpPQSettingsDB(QUADETOR.Structures.ByteArray structure, DevExpress.Xpo.Session session) : base(structure, session) { } 
        #endregion
	}
}
