namespace QUADETOR.Lib
{
    /**\brief Enum of all defined device types*/
	public enum EDeviceType : uint
	{
		/// <summary>Simony hlavní 3F (např. SMP)</summary>
		DT1_SMP			=      0x11000000,
		/// <summary>Simony plus</summary>
		DT1_SMP_SIMON_PLUS = 0x11100128,
		/// <summary>Simon PQ</summary>
		DT1_SMP_SIMON_PQ = 0x11208000,
		/// <summary>Bravo</summary>
		DT1_SMP_BRAVO = 0x11301000,
		/// <summary>Simon měřící výstupní (SMV)</summary>
		DT1_SMP_SMV    = 0x11403000,
		/// <summary>Simon měřící pokročilý (SMP)</summary>
		DT1_SMP_SMP		 = 0x11504000,
		/// <summary>Simon měřící pokročilý - Q (SMPQ)</summary>
		DT1_SMP_SMPQ	 = 0x11606000,
		/// <summary>Třída A</summary>
		DT1_KLASA		   = 0x11700000,
		/// <summary>První desky třídy A, generace 1</summary>
		DT1_KLASA1		 = 0x11801000,
		/// <summary>Desky třídy A a B s SDADC převodníkem, generace 2</summary>
		DT1_KLASA2		 = 0x11802000,
		/// <summary>Simon měřící třídní (SMC)</summary>
		DT1_SMC235		 = 0x11803000,
		/// <summary>Bezdesková třídní jednotka</summary>
		DT1_BC235		   = 0x11804000,
		/// <summary>Simon měřící třídní, F3, generace 3</summary>
		DT1_SMC233		 = 0x11805000,
		/// <summary>Simon měřící třídní, F4, generace 3</summary>
		DT1_SMC233G4	 = 0x11805100,
		/// <summary>Simon měřící zatížení</summary>
		DT1_SMZ244		 = 0x11806000,
		/// <summary>Artique (převodník do 300A) generace 3, F3</summary>
		DT1_ARTIQ233	 = 0x11807000,
		/// <summary>Bezdeskový Redis (XXXA), generace 3, F3</summary>
		DT1_BCREDIS	 = 0x11808000,
		/// <summary>Simon měřící pokročilý power (power od 2800 découplage)</summary>
		DT1_BCPM233		 = 0x11809000,
		/// <summary>Simon artique - RTU7M</summary>
		DT1_ARTIQ_RTU7M_133 = 0x1180A000,
		/// <summary>Simon - XL pro nabíjhení</summary>
		DT1_SIMONXL	   = 0x1180B000,
		/// <summary>SimonXL44C</summary>
		DT1_SIMONL44C	 = 0x1181B100,
		/// <summary>SimonXL34C</summary>
		DT1_SIMONL34C	 = 0x1181B200,
		/// <summary>SimonXL34</summary>
		DT1_SIMONL34	 = 0x1181B300,
		/// <summary>SimonXL44</summary>
		DT1_SIMONL44	 = 0x1181B400,
		/// <summary>SimonXL44C</summary>
		DT1_SIMONXL44C = 0x1181B500,
		/// <summary>SimonXL34C</summary>
		DT1_SIMONXL34C = 0x1181B600,
		/// <summary>SimonXL34</summary>
		DT1_SIMONXL34	 = 0x1181B700,
		/// <summary>SimonXL44</summary>
		DT1_SIMONXL44	 = 0x1181B800,
		/// <summary>SimonSG</summary>
		DT1_SIMON_SG	 = 0x1180C000,
		/// <summary>SimoArtique, generace 3, F4</summary>
		DT1_ARTIQ244	 = 0x1180D000,
		/// <summary>Simon měřící třídní, F4, generace 3</summary>
		DT1_SMC134G4	 = 0x1180E000,
		/// <summary>SimonArtique, generace 3, F4</summary>
		DT1_ARTIQ134G4 = 0x1180E100,
		/// <summary>SimonSMC-RTU7M-G4</summary>
		DT1_SMCRTU7MG4 = 0x1180E200,
		/// <summary>Simon měřící pokročilý power (power od 2800 découplage)</summary>
		DT1_BCPM134 = 0x1180E300,
		/// <summary>Simon regulátor</summary>
		DT1_SMK		     = 0x11707100,
		/// <summary>Simon regulátor SMK110</summary>
		DT1_SMK110	   = 0x11700001,
		/// <summary>Simon regulátor SMK130</summary>
		DT1_SMK130	   = 0x11700002,
		/// <summary>Simon regulátor SMK101</summary>
		DT1_SMK101	   = 0x11700003,
		/// <summary>Simon regulátor SMK103</summary>
		DT1_SMK103	   = 0x11700004,
		/// <summary>Simon regulátor SMK111</summary>
		DT1_SMK111	   = 0x11700005,
		/// <summary>Simon regulátor SMK133</summary>
		DT1_SMK133	   = 0x11700006,
		// --- F3 ---
		/// <summary>Simon Effen, F3</summary>
		DT1_SMKEFEN133 = 0x11707200,
		/// <summary>Simon Měřící Lite, F3, shora</summary>
		DT1_SML133     = 0x11808100,
		/// <summary>Simon Měřící Yeah, F3</summary>
		DT1_SMY133     = 0x11808200,
		/// <summary>Simon Měřící Lite, F3, zdola</summary>
		DT1_SMZ133     = 0x11808300,
		/// <summary>Simon Měřící Pokročilý, F3</summary>
		DT1_SMP133     = 0x11808400,
		
		/// <summary>Simon Měřící Yeah, F4</summary>
		DT1_SMY134     = 0x11808500,
		/// <summary>Simon Měřící Yeah CAN, F3</summary>
		DT1_SMY133G2   = 0x11808600,
		/// <summary>Simon Měřící Yeah CA, F3</summary>
		DT1_SMY133CA   = 0x11808700,
		/// <summary>Simon Měřící Yeah CA Pro, F3</summary>
		DT1_SMY133CAPRO= 0x11808800,

		// --- F4 ---
		/// <summary>Simon Měřící Lite, F4, shora</summary>
		DT1_SML133G3    = 0x11809100,
		/// <summary>Simon Měřící Lite, F4, shora</summary>
		DT1_SML134G3    = 0x11809200,
		/// <summary>Simon Měřící Yeah, F4</summary>
		DT1_SMY133G3    = 0x11809300,
		/// <summary>Simon Měřící Yeah, F4</summary>
		DT1_SMY134G3    = 0x11809400,
		/// <summary>Simon Měřící Pokročilý, F4</summary>
		DT1_SMP133G3    = 0x11809500,
		/// <summary>Simon Měřící Pokročilý, F4</summary>
		DT1_SMP134G3    = 0x11809600,
		/// <summary>Simon Měřící Pokročilý, F4</summary>
		DT1_SMP144G3    = 0x11809700,
		/// <summary>Simon Výstupní Lite, F4</summary>
		DT1_SMV133G3    = 0x11809800,
		/// <summary>Simon Výstupní Pokročilý, F4</summary>
		DT1_SMV134G3    = 0x11809900,
		/// <summary>Simon Výstupní, F4</summary>
		DT1_SMV144G3    = 0x11809A00,
		/// <summary>Simon Měřící Lite, F4, zdola</summary>
		DT1_SMZ133G3    = 0x11809B00,
		/// <summary>Simon Měřící Lite, F4, zdola</summary>
		DT1_SMZ134G3    = 0x11809C00,
		/// <summary>Simon Měřící Yeah CAN CAN, F4</summary>
		DT1_SMY133G3CA  = 0x11809D00,
		/// <summary>Simon Měřící Yeah CA Pro, F4</summary>
		DT1_SMY133G3CAPRO= 0x11809E00,
	
		/// <summary>Simon Výstupní malý, F4</summary>
		DT1_SMV133G4    = 0x11809F10,

		/// <summary>Simon Efen, F4</summary>
		DT1_SMM133      = 0x1180B100,

		/// <summary>Simon KWZ5, F4</summary>
		DT1_KWZ5        = 0x1180B210,

		/// <summary>Simon C Frekvenční</summary>
		DT1_SMC_F4			   = 0x11900000,
		/// <summary>Simon C 1000A</summary>
		DT1_SMC118			   = 0x11908100,
		/// <summary>Simon CRTU7M</summary>
		DT1_SMCRTU7M         = 0x11909000,
		DT1_SMCRTU7MH7       = 0x1190A110,
		/// <summary>Simon D 1000A</summary>
		DT1_SMD118			   = 0x11908200,
		/// <summary>Power Artique</summary>
		DT1_PA118			     = 0x11908300,
		/// <summary>Siomn C 400A</summary>
		DT1_SMC112			   = 0x11908400,
		/// <summary>Simon D 400A</summary>
		DT1_SMD112			   = 0x11908500,
		/// <summary>Power Artique</summary>
		DT1_PA112			     = 0x11908600,
		/// <summary>Simon C 1000A</summary>
		DT1_SMC114			   = 0x11908700,
		/// <summary>Simon D 1000A</summary>
		DT1_SMD114			   = 0x11908800,
		/// <summary>Power Artique</summary>
		DT1_PA114			     = 0x11908900,

		/// <summary>SIMON S</summary>
        DT1_SIMON_S      = 0x11910000,

        /// <summary>EMU Inom</summary>
        DT1_EMUI		  = 0x11920000,
		/// <summary>Simon Y&Z setina (neznámá)</summary>
		DT1_SMY_SMZ			 = 0x12000000,
		/// <summary>Simon Y setina (neznámá)</summary>
		DT1_SMY				 = 0x12100900,
		/// <summary>Simon Z setina (neznámá)</summary>
		DT1_SMZ				 = 0x12201100,
		/// <summary>Simon NOVAR</summary>
		DT1_NOVAR			 = 0x13000000,
		/// <summary>Simon mikro NOVAR</summary>
		DT1_M_NOVAR			 = 0x13001000,
		/// <summary>Síťáky - SD - SML - SMN</summary>
		DT1_SMM_SML_SMN		 = 0x14001000,
		/// <summary>Komunikační modul</summary>
		DT1_KM_GPRS			 = 0x15000001,
		/// <summary>Expanzní modul</summary>
		DT1_ES_MODULE		 = 0x16000002,
		/// <summary>KWZ - komunikativní WIFI zařízení</summary>
		DT1_KWZ				 = 0x17000000,
		
		/// <summary>ZPA - modbus převodník instantních hodnot</summary>
		DT1_ZPA			     = 0x18000000,
		/// <summary>nízkonapěťový rozvaděč</summary>
		DT1_NZR			     = 0x1D000000,
		/// <summary>Univerzální</summary>
		DT1_UNIVERSAL		 = 0x1E000000,
		/// <summary>Virtuální</summary>
		DT1_VIRTUAL          = 0x1E010000,
        /// <summary>Power artique</summary>
		DT1_PA33			 = 0x19000000,
		/// <summary>Simon C</summary>
		DT1_SMC				 = 0x1A000000,
		/// <summary>Simon CA</summary>
		DT1_SMCA			 = 0x1A100000,
		/// <summary>Simon D</summary>
		DT1_SMD				 = 0x1A200000,
		/// <summary>Simon C modularni</summary>
		DT1_SMC144			 = 0x1A300000,
		/// <summary>Simon regulátor</summary>
		DT1_NRC				 = 0x16110000,
		/// <summary>Simon regulátor softwarový</summary>
		DT1_IOd				 = 0x16120000,
		/// <summary>MERAK</summary>
		DT1_MERAK			 = 0x1A400000,
		/// <summary>SIMON universal</summary>
		DT1_MIO				 = 0x16121000,
		/// <summary>QUADETOR_short</summary>
		DT1_QUADETOR_SHORT  = 0x1b000000,
		/// <summary>Zarizeni bez DT</summary>
		DT1_None				= 0x1C000000,

		// ----------------------------------------------------
		// alt = 0
		DT2_N_314		 = 0x23000002,
		DT2_N_206		 = 0x23000003,
		DT2_N_214		 = 0x23000004,
		DT2_N_106		 = 0x23000005,
		DT2_N_114		 = 0x23000006,
		/// <summary>
		/// Each of these is the short code plus 0x10, e.g. DT2_N_1206 = 0x13 against DT2_N_206 =
		/// 0x03.
		/// </summary>
		DT2_N_1312		 = 0x23000012,
		DT2_N_1206		 = 0x23000013,
		DT2_N_1214		 = 0x23000014,
		DT2_N_1106		 = 0x23000015,
		DT2_N_1114		 = 0x23000016,
		DT2_N_1414		 = 0x23000034,

		/// <summary>TEST VYKOL</summary>
		DT2_M_2600		 = 0x23100100,
		/// <summary>
		/// The name digits fall as the codes rise: 2600 is 0x0100 and 2000 is 0x0700.
		/// </summary>
		DT2_M_2500		 = 0x23100200,
		DT2_M_2400		 = 0x23100300,
		DT2_M_2300		 = 0x23100400,
		DT2_M_2200		 = 0x23100500,
		DT2_M_2100		 = 0x23100600,
		DT2_M_2000		 = 0x23100700,
		DT2_M_2700		 = 0x23101800,
		DT2_M_2403		 = 0x23101900,  // síťová napajeci
		DT2_M_2103		 = 0x23101A00,  // síťová napajeci
		DT2_M_2203		 = 0x23101B00,  // acku napajeci

		/// <summary>TEST PCW</summary>
		DT2_4410		 = 0x23201010,
		DT2_4000		 = 0x23201020,

		DT2_M_KATKA12	       = 0x23302100,	// bez sítáku
		DT2_M_07		       = 0x23E10000,
		DT2_M_09			   = 0x23E20001,
		DT2_M_13			   = 0x23E30002,
		DT2_M_16			   = 0x23E40003,
		DT2_M_18			   = 0x23E50004,
		DT2_M_7R9T		       = 0x23E60005,
		DT2_M_9R9T		       = 0x23E70006,
		DT2_M_07T		       = 0x23E80007,
		DT2_M_09T		       = 0x23E90008,
		DT2_M_16T			   = 0x23EA0009,
        /// <summary>
        /// From DT2_M_18T on, the high word stays at 0x23EB and only the low index 0x0A to 0x0F
        /// separates the entries.
        /// </summary>
        DT2_M_18T			   = 0x23EB000A,
        DT2_M_R15			   = 0x23EB000B,
        DT2_M_R24			   = 0x23EB000C,
        DT2_M_T24			   = 0x23EB000D,
        DT2_M_T9R15			   = 0x23EB000E,
        DT2_M_T18R6			   = 0x23EB000F,

		/// <summary>MESICNI MODULY</summary>
		DT2_M_COM_N    = 0xF3120000,
		/// <summary>
		/// Codes from here on that start with 0x8 or higher are above int.MaxValue. They compile
		/// only because the enum is backed by uint. Converting one to int gives a negative number,
		/// e.g. 0xF3120001 becomes -216924159.
		/// </summary>
		DT2_M_COM_4    = 0xF3120001,
		DT2_M_COM_44   = 0xF3120011,
		DT2_M_COM_4T   = 0xF3120013,
		DT2_M_COM_E    = 0xF3120020,
		DT2_M_COM_EE   = 0xF3120022,
		DT2_M_COM_E4   = 0xF3120021,
		DT2_M_COM_ET   = 0xF3120023,
		DT2_M_COM_EM   = 0xF3120024,
		DT2_M_COM_NM   = 0xF3120004,
		DT2_M_COM_M    = 0xF3120040,
		DT2_M_COM_M4   = 0xF3120041,
		DT2_M_COM_C    = 0xF3120005,
		DT2_M_COM_U    = 0xF3120015,
		/// <summary>
		/// Two underscores: this is 0xF3120025, while DT2_M_COM_LB with one underscore is
		/// 0xF3130200.
		/// </summary>
		DT2_M_COM__LB  = 0xF3120025,
		DT2_M_COM_LBE  = 0xF3120035,
		DT2_M_COM_LB4  = 0xF3120045,
		DT2_M_COM_EE4  = 0xF3120055,
		DT2_M_COM_LBEE = 0xF3120065,
		DT2_M_COM_LBEE4= 0xF3120075,
		DT2_M_COM_LBEEM= 0xF3120085,
		DT2_M_COM_LBE4 = 0xF3120095,
		DT2_M_COM_EEM  = 0xF31200A5,
		DT2_M_COM_U4   = 0xF31200B5,
		DT2_M_COM_W    = 0xF31200C5,
		DT2_M_COM_W4   = 0xF31200D5,
		DT2_M_COM_X4   = 0xF31200E5,
		DT2_M_COM_LBG  = 0xF3120016,
		DT2_M_COM_C4   = 0xF3120026,
		DT2_M_COM_A    = 0xF3120036,
		DT2_M_COM_A4   = 0xF3120046,
		DT2_M_COM_LBA  = 0xF3120056,
		DT2_M_COM_LBA4 = 0xF3120066,
		DT2_M_COM_EX   = 0xF3120076,
		DT2_M_COM_EEWU = 0xF3120077,

		/// <summary>
		/// This block shares the 0xF313 high word with the DT2_KWZ_* codes below. These entries use
		/// the third hex digit while the KWZ fields use the others, so none of the named values
		/// coincide.
		/// </summary>
		DT2_M_COM_NON	= 0xF3130000,
		DT2_M_COM_N1	= 0xF3130100,
		DT2_M_COM_LB    = 0xF3130200,
		DT2_M_COM_SD	= 0xF3130300,
		/// <summary>
		/// This OUT name sits in the 0xF313 communication block, not in the 0xE0 range of the other
		/// DT2_M_OUT_* codes.
		/// </summary>
		DT2_M_OUT_FF	= 0xF3130400,
		DT2_M_COM_W2	= 0xF3130500,

		/// <summary>
		/// Within 0xF314 the low digit is the phase code (1P = 1, 3P = 2). The next three digits
		/// hold the C, L and V counts, e.g. 6C = 0x60, 6L = 0x600, 6V = 0x6000, with 12 stored as
		/// 0xC.
		/// </summary>
		DT2_M_1P		= 0xF3140001,
		DT2_M_3P		= 0xF3140002,
		DT2_M_0C		= 0xF3140000,
		DT2_M_1C		= 0xF3140010,
		DT2_M_2C		= 0xF3140020,
		DT2_M_3C		= 0xF3140030,
		DT2_M_4C		= 0xF3140040,
		DT2_M_6C		= 0xF3140060,	
		DT2_M_12C		= 0xF31400C0,
		/// <summary>
		/// A zero L count would read 0xF3140000, which is already DT2_M_0C, so 0L sits at
		/// 0xF3240000. 0V does the same at 0xF3340000.
		/// </summary>
		DT2_M_0L		= 0xF3240000,
		DT2_M_1L		= 0xF3140100,
		DT2_M_2L		= 0xF3140200,
		DT2_M_3L		= 0xF3140300,
		DT2_M_4L		= 0xF3140400,
		DT2_M_6L		= 0xF3140600,
		DT2_M_12L		= 0xF3140C00,
		DT2_M_0V		= 0xF3340000,
		DT2_M_1V		= 0xF3141000,
		DT2_M_2V		= 0xF3142000,
		DT2_M_3V		= 0xF3143000,
		DT2_M_4V		= 0xF3144000,
		DT2_M_6V		= 0xF3146000,
		DT2_M_12V		= 0xF314C000,

		DT2_M_OUT_N1	= 0xE0010000,
		DT2_M_OUT_N2	= 0xE0020000,
		DT2_M_OUT_N3	= 0xE0030000,
		/// <summary>
		/// RR, RI and II are 1, 2, 3 here, but 5, 3, 0xA in DT5_SMC_* and 1, 3, 2 in DT2_SMP_*. The
		/// same suffix does not carry the same number across families.
		/// </summary>
		DT2_M_OUT_RR	= 0xE0010001,
		DT2_M_OUT_RI	= 0xE0010002,
		DT2_M_OUT_II	= 0xE0010003,
		DT2_M_OUT_V		= 0xE0010004,
		DT2_M_OUT_W		= 0xE0010005,
		DT2_M_OUT_F		= 0xE0010006,
		DT2_M_OUT_RV	= 0xE0010007,
		DT2_M_OUT_A		= 0xE0010008,
		DT2_M_OUT_AA	= 0xE0010009,
		DT2_M_OUT_AT	= 0xE001000A,
		DT2_M_OUT_DT	= 0xE001000B,
		DT2_M_OUT_VT	= 0xE001000C,
		DT2_M_OUT_OIT	= 0xE001000D,
		DT2_M_OUT_AAOIT = 0xE001000E,
		DT2_M_OUT_AAV	= 0xE0010010,
		DT2_M_OUT_AAOI	= 0xE0010011,
		DT2_M_OUT_AAVT	= 0xE0010012,
		DT2_M_OUT_OI	= 0xE0010013,
		DT2_M_OUT_T		= 0xE0010014,
		DT2_M_OUT_RXI	= 0xE0010015,
		DT2_M_OUT_R1	= 0xE0020001,
		DT2_M_OUT_I1	= 0xE0020002,
		DT2_M_OUT_A1	= 0xE0020003,
		DT2_M_OUT_T1	= 0xE0020004,
		DT2_M_OUT_O		= 0xE0020005,
		DT2_M_OUT_R2	= 0xE0020010,
		DT2_M_OUT_I2	= 0xE0020020,
		DT2_M_OUT_A2	= 0xE0020030,
		DT2_M_OUT_T2	= 0xE0020040,
		DT2_M_OUT_A3	= 0xE0020300,
		DT2_M_OUT_B2	= 0xE0030010,
		DT2_M_OUT_D2	= 0xE0030020,
		DT2_M_OUT_M2	= 0xE0030030,
		DT2_M_OUT_DP	= 0xE0030040,
		DT2_M_OUT_DA	= 0xE0030050,
		DT2_M_OUT_DS	= 0xE0030060,		
		DT2_M_OUT_E3	= 0xE0010100,		
		DT2_M_OUT_W3	= 0xE0010200,		
		DT2_M_OUT_U3	= 0xE0010300,		
		DT2_M_OUT_Z3	= 0xE0010400,		
		DT2_M_OUT_G3	= 0xE0010500,		


		DT2_M_12K		= 0xE0040100,

		DT2_M_IN_N1		= 0xD0020000,
		DT2_M_IN_X5A	= 0xD0020100,
		DT2_M_IN_P		= 0xD0020200,
		DT2_M_IN_S		= 0xD0020300,
		DT2_M_IN_100MA	= 0xD0020400,
		DT2_M_IN_333mV	= 0xD0020500,
		DT2_M_IN_4V		= 0xD0020600,
		DT2_M_IN_H1A	= 0xD0020700,
		DT2_M_IN_H5A	= 0xD0020800,
		DT2_M_IN_H20A	= 0xD0020900,
		DT2_M_IN_5RCM	= 0xD0020A00,
		DT2_M_IN_FLEX	= 0xD0020B00,
		DT2_M_IN_HALL	= 0xD0020C00,
		DT2_M_IN_SIXL	= 0xD0020D00,
		DT2_M_IN_225mV	= 0xD0020E00,
		DT2_M_IN_X10V	= 0xD0020F00,

		/// <summary>
		/// This series uses the next hex digit (0x1000 to 0x9000), so it never overlaps the 0x0100
		/// to 0x0F00 series above.
		/// </summary>
		DT2_M_IN_012	= 0xD0021000,
		DT2_M_IN_024	= 0xD0022000,
		DT2_M_IN_036	= 0xD0023000,
		DT2_M_IN_048	= 0xD0024000,
		DT2_M_IN_060	= 0xD0025000,
		DT2_M_IN_M12	= 0xD0026000,
		DT2_M_IN_M24	= 0xD0027000,
		DT2_M_IN_SIX	= 0xD0028000,
		DT2_M_IN_ISI	= 0xD0029000,


		DT2_M_IN_N2		= 0xD0010000,
		/// <summary>
		/// Ratings 5 to 600 take indices 1 to 0x0E in rising order, and 0x0F is NON. DT2_SML_S*,
		/// DT5_SMC_* and, plus 0x10, DT2_SML_P* and DT2_SMC101_* reuse this ladder: 50 is 0x05 here
		/// and 0x15 in DT2_SML_P50.
		/// </summary>
		DT2_M_IN_5		= 0xD0010001,
		DT2_M_IN_15		= 0xD0010002,
		DT2_M_IN_25		= 0xD0010003,
		DT2_M_IN_35		= 0xD0010004,
		DT2_M_IN_50		= 0xD0010005,
		DT2_M_IN_75		= 0xD0010006,
		DT2_M_IN_100	= 0xD0010007,
		DT2_M_IN_150	= 0xD0010008,
		DT2_M_IN_200	= 0xD0010009,
		DT2_M_IN_250	= 0xD001000A,
		DT2_M_IN_300	= 0xD001000B,
		DT2_M_IN_400	= 0xD001000C,
		DT2_M_IN_500	= 0xD001000D,
		DT2_M_IN_600	= 0xD001000E,
		DT2_M_IN_NON	= 0xD001000F,
		DT2_M_IN_X1A	= 0xD0010011,
		DT2_M_IN_RCM	= 0xD0031000,

		DT2_M_DEV_N1	= 0xC0010000,
		DT2_M_DEV_N2	= 0xC0020000,
		DT2_M_DEV_N3	= 0xC0030000,
		DT2_M_DEV_N4	= 0xC0040000,
		DT2_M_DEV_NN1	= 0xC0050000,
		DT2_M_DEV_U		= 0xC0010001,		
		DT2_M_DEV_L		= 0xC0010002,
		DT2_M_DEV_H		= 0xC0010003,
		DT2_M_DEV_S		= 0xC0010004,
		DT2_M_DEV_M		= 0xC0010005,
		DT2_M_DEV_SM	= 0xC0010006,
		DT2_M_DEV_5		= 0xC0010007,
		DT2_M_DEV_UC	= 0xC0010008,
		DT2_M_DEV_SC	= 0xC0010009,
		DT2_M_DEV_LC	= 0xC001000A,
		DT2_M_DEV_HC	= 0xC001000B,
		DT2_M_DEV_UP	= 0xC001000C,
		DT2_M_DEV_SP	= 0xC001000D,
		DT2_M_DEV_LP	= 0xC001000E,
		/// <summary>
		/// A numeric comparison does not rank these by the number in the name: 400 = 0x10, 100 =
		/// 0x20, 230 = 0x30.
		/// </summary>
		DT2_M_DEV_400	= 0xC0010010,
		DT2_M_DEV_100	= 0xC0010020,
		DT2_M_DEV_230	= 0xC0010030,
		DT2_M_DEV_325V3	= 0xC0010040,
		DT2_M_DEV_10	= 0xC0010050,

		/// <summary>
		/// These single bits lie above the low byte used by DT2_M_COM_* (at most 0xE5), so inside
		/// 0xF312 the two never share a bit.
		/// </summary>
		DT2_M_D			= 0xF3120100,
		DT2_M_S			= 0xF3120200,
		DT2_M_E			= 0xF3120400,
		DT2_M_H			= 0xF3121000,
		DT2_M_U			= 0xF3128000,

		
		DT2_M_TL_T		= 0xF3122000,
		DT2_M_TL_L		= 0xF3124000,
		/// <summary>
		/// TL_TL = TL_T | TL_L, i.e. 0x2000 | 0x4000 = 0x6000.
		/// </summary>
		DT2_M_TL_TL		= 0xF3126000,

		// DT2 PROUDOVY SENZOR
		DT2_SML_33      = 0x24001000,
		DT2_SMM_33      = 0x24001001,
		DT2_SMN_33      = 0x24001002,
		DT2_SML_100		= 0xF4100000,
		/// <summary>
		/// As with DT2_M_DEV_*, value order is not nominal order: 400 is 0x100 and 230 is 0x200.
		/// </summary>
		DT2_SML_230		= 0xF4100200,
		DT2_SML_400		= 0xF4100100,
		DT2_SML_X1		= 0xF4100020,
		DT2_SML_X5		= 0xF4100030,
		DT2_SML_S5		= 0xF4110001,
		DT2_SML_S15		= 0xF4110002,
		DT2_SML_S25		= 0xF4110003,
		DT2_SML_S35		= 0xF4110004,
		DT2_SML_S50		= 0xF4110005,
		DT2_SML_S75		= 0xF4110006,
		DT2_SML_S100	= 0xF4110007,
		DT2_SML_S150	= 0xF4110008,
		DT2_SML_S200	= 0xF4110009,
		DT2_SML_S250	= 0xF411000a,
		DT2_SML_S300	= 0xF411000b,
		DT2_SML_S400	= 0xF411000c,
		DT2_SML_S500	= 0xF411000d,
		DT2_SML_S600	= 0xF411000e,
		DT2_SML_P5		= 0xF4110011,
		DT2_SML_P15		= 0xF4110012,
		DT2_SML_P25		= 0xF4110013,
		DT2_SML_P35		= 0xF4110014,
		DT2_SML_P50		= 0xF4110015,
		DT2_SML_P75		= 0xF4110016,
		DT2_SML_P100	= 0xF4110017,
		DT2_SML_P150	= 0xF4110018,
		DT2_SML_P200	= 0xF4110019,
		DT2_SML_P250	= 0xF411001a,
		DT2_SML_P300	= 0xF411001b,
		DT2_SML_P400	= 0xF411001c,
		DT2_SML_P500	= 0xF411001d,
		DT2_SML_P600	= 0xF411001e,

		// DT2 - PA33
		DT2_PA33         = 0x2900A000,

		// Komunikační proudové moduly
		DT2_ES_101_485_232Line = 0x26000012,
		DT2_ES_01_Novar = 0x26000022,
		DT2_NRC86_85 = 0x26110081,
		DT2_NRC86_07 = 0x26110082,
		
		DT2_KWZ = 0x27000001,
		
		DT2_ZPA = 0x28000001,
		
		DT2_NZR = 0x2D000001,

		DT2_IOd = 0x2E000001,
		
		DT2_MBUS_QUADETOR	= 0x2F100001,

		DT2_Universal = 0x2F000001,

		DT2_REST = 0x2F200001,

		// Simon C
		DT2_SMC_33			= 0x2A001300,
		DT2_SMC_11			= 0x2A001200,
		DT2_SMC_11_C		= 0x2A001118,
		DT2_SMC_144			= 0x2A003000,
		DT2_PA_144			= 0x2A004000,
		DT2_SMC_133			= 0x2A005000,
		DT2_PA_133			= 0x2a006000,

		// SIMON C1133
		DT2_SMC1133_485	   = 0x2A100001,
		/// <summary>
		/// These are the single bits 0x1 to 0x8, so any OR of them stays in the low digit, e.g. 485
		/// with WIFI gives 0x2A100005.
		/// </summary>
		DT2_SMC1133_ETH	   = 0x2A100002,
		DT2_SMC1133_WIFI   = 0x2A100004,
		DT2_SMC1133_232    = 0x2A100008,

		// SIMON C1133 Ip
		DT2_SMC1133_05	= 0x2A110010,
		DT2_SMC1133_15	= 0x2A110020,
		DT2_SMC1133_25	= 0x2A110030,
		DT2_SMC1133_35	= 0x2A110040,
		DT2_SMC1133_50	= 0x2A110050,
		DT2_SMC1133_75	= 0x2A110060,
		DT2_SMC1133_100	= 0x2A110070,
		DT2_SMC1133_150	= 0x2A110080,

		// SIMON C101F proudove vstupy
		DT2_SMC101_05 = 0x2A102011,
		DT2_SMC101_15 = 0x2A102012,
		DT2_SMC101_25 = 0x2A102013,
		DT2_SMC101_35 = 0x2A102014,
		DT2_SMC101_50 = 0x2A102015,
		DT2_SMC101_75 = 0x2A102016,
		DT2_SMC101_100 = 0x2A102017,
		DT2_SMC101_150 = 0x2A102018,
		DT2_SMC101_200 = 0x2A102019,
		DT2_SMC101_250 = 0x2A10201a,
		DT2_SMC101_300 = 0x2A10201b,
		DT2_SMC101_400 = 0x2A10201c,
		DT2_SMC101_500 = 0x2A10201d,
		DT2_SMC101_600 = 0x2A10201e,

		// SIMON C101 teplotní
		DT2_SMC101_T	= 0x2A100080,

		// Simon plus
		DT2_SIMON_PLUS_IS0	  = 0x21100000,
		DT2_SIMON_PLUS_IS1	  = 0x21100001,

		/// <summary>
		/// D0 and K0 take their own high words (0x2111, 0x2112). D1 and K1 are single bits (0x2,
		/// 0x4) under 0x2110, next to IS1 = 0x1.
		/// </summary>
		DT2_SIMON_PLUS_D0	  = 0x21110000, // Denní
		DT2_SIMON_PLUS_D1	  = 0x21100002, // Denní UNI

		DT2_SIMON_PLUS_K0	  = 0x21120000, // Kontrolní
		DT2_SIMON_PLUS_K1	  = 0x21100004, // Kontrolní UNI

		// Simon Bravo
		DT2_BRAVO_101S_0      = 0x21301000, // Simon Bravo 101S - T
		DT2_BRAVO_101S_1      = 0x21301100, // Simon Bravo 101S - R
		/// <summary>
		/// Declaration order is not value order: 101W takes 0x1B00 and 0x1C00, above the 332
		/// series. Enum.GetValues returns members sorted by unsigned value, not as written.
		/// </summary>
		DT2_BRAVO_101W_0      = 0x21301B00, // Simon Bravo 101W - T
		DT2_BRAVO_101W_1      = 0x21301C00, // Simon Bravo 101W - R
		DT2_BRAVO_104W_0      = 0x21301200, // Simon Bravo 104W - T PW
		DT2_BRAVO_104W_1      = 0x21301300, // Simon Bravo 104W - R PW
		DT2_BRAVO_304		  = 0x21301500, // Simon Bravo 304  	- RS48/232
		DT2_BRAVO_332_0		  = 0x21301600, // Simon Bravo 332-0	- HDO/Prostor/Výkon
		DT2_BRAVO_332_1		  = 0x21301700, // Simon Bravo 332-1	- HDO/Výstup01/Výstup02(Výkon)
		DT2_BRAVO_332_2		  = 0x21301800, // Simon Bravo 332-2	- HDO/Výstup01(Výkon)/Výstup02
		DT2_BRAVO_332_4		  = 0x21301900, // TEST DT2_BRAVO_332_4
		DT2_BRAVO_332_8		  = 0x21301A00, // TEST DT2_BRAVO_332_8

		// Simon S
		DT2_S01				  = 0x21302010,
		DT2_S02				  = 0x21302020,
		DT2_SIMON_S_1		  = 0x21302040,

		// EMU
		DT2_EMU3		 = 0x21400001,	// EM_I 3F
		DT2_EMI12		 = 0x21400002,	// EM_I 1F

		/// <summary>
		/// The three-phase G4 codes end in 3 and number the variant in the second digit: 0x13,
		/// 0x23, 0x33.
		/// </summary>
		DT2_EMU3G4		 = 0x21400013,  // F4_EM_I 3F
		DT2_EMS3G4		 = 0x21400023,  // F4_EM_S 3F
		DT2_EMA3G4		 = 0x21400033,  // F4_EM_A 3F

		DT2_EMIG4		 = 0x21400004,  // F4_EM_Inom

		// 100 A
		DT2_F1			 = 0x21400100,

		// 230 A
		DT2_F2			 = 0x21400200,

		// 400 A
		DT2_F3			 = 0x21400300,

		// 1000 A
		DT2_F4			 = 0x21400400,

		// Channel moduly
		DT2_CH1			 = 0x21402000,	// 1 kanálový modul
		/// <summary>
		/// The value is the channel count times 0x2000, so CH3 = 0x6000, which also equals CH1 |
		/// CH2 as a bit pattern.
		/// </summary>
		DT2_CH2			 = 0x21404000,  // 2 kanálový modul
		DT2_CH3			 = 0x21406000,  // 3 kanálový modul

		// Bravo PT100
		DT2_BRAVO_PT100  = 0x21300001,

		DT2_BRAVO_A 	 = 0x21300003,

		DT2_BRAVO_D 	 = 0x21300008,

		// Simon P - Setina Yeah
		DT2_SMY_33		 = 0x22100000,
		/// <summary>
		/// T and R are the bits 0x1 and 0x2, so RT = 0x3 = R | T.
		/// </summary>
		DT2_SMY_33T		 = 0x22100001,
		DT2_SMY_33R		 = 0x22100002,
		DT2_SMY_33RT	 = 0x22100003,

		DT2_SMY_CAN		 = 0x22100B00,
		DT2_SMY_485		 = 0x22100D00,
		DT2_SMY_232      = 0x22100F00,

		// Simon Z - Setina Yeah
		DT2_SMZ_33		 = 0x22200000,
		DT2_SMZ_33T		 = 0x22200001,
		DT2_SMZ_33R		 = 0x22200002,
		DT2_SMZ_33RT	 = 0x22200003,

		/// <summary>
		/// E adds the bit 0x4: ER = 0x6, ERT = 0x7. ERA = 0xE carries the 0x8 bit with E and R but
		/// not T.
		/// </summary>
		DT2_SMZ_33E		 = 0x22200004,
		DT2_SMZ_33ER	 = 0x22200006,
		DT2_SMZ_33ERT	 = 0x22200007,
		DT2_SMZ_33ERA	 = 0x2220000E,

		/// <summary>
		/// The same interface has different codes in the two families: CAN is 0x0B00 for SMY but
		/// 0x0300 for SMZ.
		/// </summary>
		DT2_SMZ_CAN		 = 0x22200300,
		DT2_SMZ_485		 = 0x22200500,
		DT2_SMZ_232      = 0x22200700,

		/// <summary>Mérič 44+N</summary>
		DT2_M_44N = 0x29140000,

		/// <summary>Mérič 33+N</summary>
		DT2_M_33N = 0x29150000,

		/// <summary>Mérič 44</summary>
		DT2_M_44 = 0x21130000,

		/// <summary>Mérič 33</summary>
		DT2_M_33 = 0x21130010,

		// ##########################
		// DT5 - SMP

		DT5_SMP_100				= 0xF0000010,
		DT5_SMP_400				= 0xF1010000,
		DT5_SMP_L				= 0xF0000020,
		DT5_SMP_U				= 0xF1020000,
		DT5_SMP_N1				= 0xF1030000,
		DT5_SMP_N2				= 0xF1040000,
		DT5_SMP_N3				= 0xF1050000,

		DT5_SMP_NormalCT		= 0xF0010000,
		
		DT5_SMP_F				= 0xF0000080,

		/// <summary>
		/// This ladder has no 15 or 35, so its indices differ from the one used elsewhere: S100 is
		/// 0x05 here but DT5_SMC_100 is 0x07.
		/// </summary>
		DT5_SMP_S005			= 0xF0000001,
		DT5_SMP_S025			= 0xF0000002,
		DT5_SMP_S050			= 0xF0000003,
		DT5_SMP_S075			= 0xF0000004,
		DT5_SMP_S100			= 0xF0000005,
		DT5_SMP_S150			= 0xF0000006,
		DT5_SMP_S200			= 0xF0000007,
		DT5_SMP_S250			= 0xF0000008,
		DT5_SMP_S300			= 0xF0000009,
		DT5_SMP_S400			= 0xF000000A,
		DT5_SMP_S500			= 0xF000000B,
		DT5_SMP_S600			= 0xF000000C,

		/// <summary>
		/// Each P code is its S code plus 0x40 (S100 = 0x05, P100 = 0x45), and the P series stops
		/// at 300.
		/// </summary>
		DT5_SMP_P005			= 0xF0000041,
		DT5_SMP_P025			= 0xF0000042,
		DT5_SMP_P050			= 0xF0000043,
		DT5_SMP_P075			= 0xF0000044,
		DT5_SMP_P100			= 0xF0000045,
		DT5_SMP_P150			= 0xF0000046,
		DT5_SMP_P200			= 0xF0000047,
		DT5_SMP_P250			= 0xF0000048,
		DT5_SMP_P300			= 0xF0000049,

		DT5_SMP_MINUS			= 0xF0008000,

		// ##########################

		DT5_SMC_RR				= 0xF0010005,
		/// <summary>
		/// These share the high word 0xF001 with DT5_SMP_NormalCT, AI, AOAI, AOTI and Di; only the
		/// low word tells them apart.
		/// </summary>
		DT5_SMC_RI				= 0xF0010003,
		DT5_SMC_II				= 0xF001000A,

		DT5_SMC_5				= 0xF0020001,
		DT5_SMC_15				= 0xF0020002,
		DT5_SMC_25				= 0xF0020003,
		DT5_SMC_35				= 0xF0020004,
		DT5_SMC_50				= 0xF0020005,
		DT5_SMC_75				= 0xF0020006,
		DT5_SMC_100				= 0xF0020007,
		DT5_SMC_150				= 0xF0020008,
		DT5_SMC_200				= 0xF0020009,
		DT5_SMC_250				= 0xF002000A,
		DT5_SMC_300				= 0xF002000B,
		DT5_SMC_400				= 0xF002000C,
		DT5_SMC_500				= 0xF002000D,
		DT5_SMC_600				= 0xF002000E,
		DT5_SMC_NON				= 0xF002000F,

		DT5_SMC_P				= 0xF0020010,
		DT5_SMC_S				= 0xF0020020,

		DT5_SMC_20MA			= 0xF0020100,
		DT5_SMC_100MA			= 0xF0020200,
		DT5_SMC_FLEX			= 0xF0020300,
		DT5_SMC_X5A				= 0xF0020400,
		DT5_SMC_X1A				= 0xF0020500,
		DT5_SMC_RCM				= 0xF0021000,

		DT5_SMC_AI				= 0xF0010020,
		DT5_SMC_AOAI			= 0xF0010030,
		DT5_SMC_AOTI			= 0xF0010050,

		/// <summary>
		/// Though named DT2, these take values in the 0xE003 range of DT2_M_OUT_N3.
		/// </summary>
		DT2_SMC_D				= 0xE0031000, // D (C podtyp = 9)
		DT2_SMC_Z				= 0xE0030002, // Z (C podtyp = 9)
		DT2_SMC_U				= 0xE0030001, // U (C podtyp = 9)

		DT5_SMC_Di				= 0xF0010300,

		DT5_MOD_NP			= 0xB0010001,
		DT5_MOD_N			= 0xB0010002,
		DT5_MOD_BX			= 0xB0010003,
		DT5_MOD_SYNC		= 0xB0010004,
		DT5_MOD_GPS			= 0xB0010005,

		DT6_MOD_DMK			= 0xA0010001,
		DT6_MOD_EON			= 0xA0020001,

		DT6_MOD_CA			= 0xA0010002,
		DT6_MOD_SH			= 0xA0010003,
		DT6_MOD_4Q			= 0xA0010004,
		DT6_MOD_IEC104		= 0xA0010005,
		DT6_MOD_VDIP		= 0xA0010006,
		DT6_MOD_CAPRO		= 0xA0010007,
		DT6_MOD_TECO		= 0xA0010008,
		DT6_MOD_HHH			= 0xA0010009,
		DT6_MOD_NGN			= 0xA001000A,
		DT6_MOD_WWN			= 0xA001000B,
		DT6_MOD_H2M			= 0xA001000C,
		DT6_MOD_DIGIONS		= 0xA001000E,
		DT6_MOD_ABB_M4M		= 0xA001000F,
		DT6_MOD_DIGIONS2	= 0xA0010011,
		DT6_MOD_BWset1500A	= 0xA0010012,
		/// <summary>
		/// Each SPn name matches its low byte in decimal: SP19 = 0x13, SP24 = 0x18, SP28 = 0x1C.
		/// </summary>
		DT6_MOD_SP19 = 0xA0010013,
		DT6_MOD_SP20 = 0xA0010014,
		DT6_MOD_SP21 = 0xA0010015,
		DT6_MOD_SP22 = 0xA0010016,
		DT6_MOD_SP24 = 0xA0010018,
		DT6_MOD_SP25 = 0xA0010019,
		DT6_MOD_SP26 = 0xA001001A,
		DT6_MOD_SP27 = 0xA001001B,
		DT6_MOD_SP28 = 0xA001001C,

		DT6_MOD_DIOS		= 0xA0010100,
		DT6_MOD_UMD			= 0xA0010200,
		DT6_MOD_HELV		= 0xA0010300,
		DT6_MOD_STAN		= 0xA0010400,
		DT6_MOD_HALFW		= 0xA0010500,
		DT6_MOD_DK_ELVIS = 0xA0010600,
		DT6_MOD_ALIAS1 = 0xA0010700,
		DT6_MOD_ALIAS2 = 0xA0010800,
		DT6_MOD_ALIAS3 = 0xA0010900,
		DT6_MOD_DRIBO_PAD = 0xA0010A00,
		DT6_MOD_WOHNER = 0xA0010B00,

		DT6_MOD_G2          = 0xA0011000,
		DT6_MOD_G3          = 0xA0012000,

DT2_SMP_RR				= 0x21130001,
		DT2_SMP_II					= 0x21130002,
		DT2_SMP_RI					= 0x21130003,

		DT2_SMP_A 					= 0x21100008,
		/// <summary>
		/// T = 0x0C holds the A bit 0x08 and also the 0x04 that DT2_SIMON_PLUS_K1 uses under the
		/// same 0x2110 prefix.
		/// </summary>
		DT2_SMP_T 					= 0x2110000C,
		/// <summary>
		/// ETH (0x0300) contains both the 485 bit 0x0100 and the ETH2 bit 0x0200, and 232 (0x0600)
		/// contains the Wifi and ETH2 bits. A bitwise test for 485 therefore also matches ETH; only
		/// a whole-value comparison separates them.
		/// </summary>
		DT2_SMP_485					= 0x21100100,
		DT2_SMP_4852				= 0x21100010,
		DT2_SMP_ETH					= 0x21100300,
		DT2_SMP_ETH2				= 0x21100200,
		DT2_SMP_Wifi				= 0x21100400,
        DT2_SMP_Wifi2				= 0x21110004,
        DT2_SMP_232					= 0x21100600,
		DT2_SMP_2322				= 0x21100800,

		/// <summary>
		/// M (0x30) equals B | D as a bit pattern. N1 to N3 move to the high words 0x2191 to
		/// 0x2193.
		/// </summary>
		DT2_SMP_L					= 0x21900000,
		DT2_SMP_U					= 0x21900001,
		DT2_SMP_N1					= 0x21910000,
		DT2_SMP_R					= 0x21900002,
		DT2_SMP_I					= 0x21900004,
		DT2_SMP_N2					= 0x21920000,
		DT2_SMP_B					= 0x21900010,
		DT2_SMP_D					= 0x21900020,
		DT2_SMP_M					= 0x21900030,
		DT2_SMP_C					= 0x21900040,
		DT2_SMP_N3					= 0x21930000,

		DT2_SMP_SMP_PLUS			= 0x21150000,

		/// <summary>
		/// The leading hex digit equals the DTn number for DT3, DT4, DT5_HDO to DT5_MM, DT6_AFR,
		/// DT7 and DT8. Many DT2 codes start with 0xC to 0xF, DT5_SMP with 0xF, DT5_MOD with 0xB
		/// and DT6_MOD with 0xA, so the top digit does not give the DTn prefix.
		/// </summary>
		DT3_CLASS_SMP				= 0x31100000,
		DT3_CLASS_SIMON				= 0x31200000,
		DT3_CLASS_JALTARO				= 0x31300000,
		DT3_CLASS_SMCD				= 0x31400000,
		DT3_CLASS_IOModules			= 0x31500000,
		DT3_CLASS_Universal			= 0x31600000,
		DT3_CLASS_SMC				= 0x31700000,

		DT4_CM_QUADETOR_LONG				= 0x41000000,
		DT4_CM_QUADETOR_SHORT			= 0x42000000,
		DT4_CM_EL_MODBUS			= 0x43000000,
		DT4_CM_EL_TEXT				= 0x44000000,
		DT4_CM_EL_MBUS				= 0x45000000,
		DT4_CM_MODBUS				= 0x46000000, // modbus RTU	
		/// <summary>
		/// The third hex digit encodes link and parity: 1 to 3 are none, even and odd for INKA1,
		/// and 4 to 6 the same for INKA2. For example, 0x47500000 is INKA2 even.
		/// </summary>
		DT4_CM_NONE_1				= 0x47100000, // INKA1 None parita modbusu SML (/SMP)
		DT4_CM_EVEN_1				= 0x47200000, // INKA1 Evena parita modbusu SML (/SMP)
		DT4_CM_ODD_1				= 0x47300000, // INKA1 Lichá parita modbusu SML (/SMP)
		DT4_CM_NONE_2				= 0x47400000, // INKA2 None parita modbusu SML (/SMP)
		DT4_CM_EVEN_2				= 0x47500000, // INKA2 Evena parita modbusu SML (/SMP)
		DT4_CM_ODD_2				= 0x47600000, // INKA2 Lichá parita modbusu SML (/SMP)
		/// <summary>
		/// INKA3 falls under the 0x46 byte of DT4_CM_MODBUS, not in the 0x47 parity block.
		/// </summary>
		DT4_CM_INKA3				= 0x46100000, // INKA3 s protokolem inka3 (/INKA3)
		DT4_CM_REST					= 0x48000000,

		DT5_HDO						= 0x51000000,
		DT5_VLNY					= 0x52000000,
		DT5_MM						= 0x53000000,

		// dt6
		DT6_AFR						= 0x60010000, //èíselné kódování pro europeq komunikaèní protokol frekvenèního regulátoru
		/// <summary>
		/// The 3F, M1, S, 110 and V3 codes share the 0x6001 high word of DT6_AFR. 1F, M0, 0 and 100
		/// each take their own high word, 0x6002 to 0x6005.
		/// </summary>
		DT6_AFR_1F					= 0x60020000, //èíselné kódování pro europeq pro 1f FR
		DT6_AFR_3F					= 0x60010040, //èíselné kódování pro europeq pro 3f FR
		DT6_AFR_M0					= 0x60030000, //èíselné kódování pro europeq pro FR s mìnním 0
		DT6_AFR_M1					= 0x60010020, //èíselné kódování pro europeq pro FR s mìnním 1
		DT6_AFR_0					= 0x60040000, //èíselné kódování pro europeq pro FR bez mìnní 0
		DT6_AFR_S					= 0x60010010, //èíselné kódování pro europeq pro FR se shortè komunikací

		DT6_AFR_100					= 0x60050000, //èíselné kódování pro europeq komunikaèní protokol frekvenèního regulátoru p interface 100 (Ethernet)
		DT6_AFR_110					= 0x60010001, //èíselné kódování pro europeq komunikaèní protokol frekvenèního 1f FR p interfacez101 (RS485)

		DT6_AFR_100V3				= 0x60010008, //èíselné kódování pro europeq komunikaèní protokol frekvenèního regulátoru p interface 100 (Ethernet) verze 3
		DT6_AFR_110V3				= 0x60010009, //èíselné kódování pro europeq komunikaèní protokol frekvenèního 1f FR p interfacez101 (RS485) verze 3
		DT6_AFR_120V3				= 0x6001000A, //èíselné kódování pro europeq komunikaèní protokol frekvenèního 1f FR p interfacez102 (Wifi) verze 3

		DT2_KWZ_MERENI_1			=0xF3130001,// mìrici bod 1
		DT2_KWZ_MERENI_2			=0xF3130002,// mìrici bod 2
		DT2_KWZ_MERENI_3			=0xF3130003,// mìrici bod 3
		DT2_KWZ_MERENI_4			=0xF3130004,// mìrici bod 4

		/// <summary>
		/// The codes are not ordered by accuracy: 0.2S is 0x10, 1S is 0x20 and 0.5S is 0x30.
		/// </summary>
		DT2_KWZ_TRIDA_PRESNOSTI_20	=0xF3130010,// tøída pøesnosti 0.2S
		DT2_KWZ_TRIDA_PRESNOSTI_10	=0xF3130020,// tøída pøesnosti 1S
		DT2_KWZ_TRIDA_PRESNOSTI_05	=0xF3130030,// tøída pøesnosti 0.5S

		DT2_KWZ_MERENI_PQ_A			=0xF3150100,// PQ výpoèet A
		DT2_KWZ_MERENI_PQ_R			=0xF3150200,// PQ výpoèet R
		DT2_KWZ_MERENI_PQ_C			=0xF3150300,// PQ výpoèet C

		DT2_KWZ_KOMUNIKACE_S		=0xF3131000,// Ethernet
		DT2_KWZ_KOMUNIKACE_P		=0xF3132000,// RS232
		DT2_KWZ_KOMUNIKACE_M		=0xF3133000,// RS485
		DT2_KWZ_KOMUNIKACE_E		=0xF3134000,// RS485 - ve verzi 6.16

		DT2_KWZ_VSTUPU_0			=0xE0050000,//0 vstupù
		DT2_KWZ_VSTUPU_1			=0xE0050001,//1 vstup
		DT2_KWZ_VSTUPU_2			=0xE0050002,//2 vstupy
		DT2_KWZ_VSTUPU_3			=0xE0050003,//3 vstupy

		DT2_KWZ_VYSTUPU_0			=0xE0150000,//0 výstupù 
		DT2_KWZ_VYSTUPU_1			=0xE0150010,//1 výstup
		DT2_KWZ_VYSTUPU_2			=0xE0150020,//2 výstupy
		DT2_KWZ_VYSTUPU_3			=0xE0150030,//3 výstupy
		/// <summary>
		/// KMBa shares 0xE005 with the input counts but uses the third digit, so it equals none of
		/// them.
		/// </summary>
		DT2_KWZ_KMBa				=0xE0050100,//s legacy komunikaèním protokolem QUADETOR

		// DT7
		DT7_TRIM					= 0x70010000,
		DT7_MINUS					= 0x70020000,

		// DT8
		DT8_G3						= 0x80010000, // SIMON modul (zaøízení napojené na INKA2) verze 3
		DT8_G4						= 0x80020000, // SIMON modul (zaøízení napojené na INKA3) verze 4
	
		// Device kinds the code tests for by name (groups, models, protocols, line settings).
		// The protocol and family names stand for the flag CreatePropsTypes decodes for them: Smp is
		// the long frame (DT4_CM_QUADETOR_LONG), Smy the short one, MBUS the M-Bus protocol,
		// nedefinovano an unrecognised pair (DT1_None), SMP/SMC/SMCA/SMD/NRC/NOVAR/SMYZ the DT1 family.
		// CreatePropsTypes adds none of the others, so each has a value of its own that matches no decoded flag.
		ALIP = 0x7F000001,
		AUU4500 = 0x7F000002,
		AUU4510 = 0x7F000003,
		BK3_4ECU = 0x7F000004,
		BL_NOVAR = 0x7F000005,
		BL_SMYZ = 0x7F000006,
		BL_V_Ex_MONOBLOCK = 0x7F000007,
		BTR_SMLMN = 0x7F000008,
		BTR_SMLMN_BdN = 0x7F000009,
		BlokSIMZK_MONOBLOCK = 0x7F00000A,
		BlokSIM_ZK = 0x7F00000B,
		CICOVA_SMG1_EXT = 0x7F00000C,
		CICOVA_SML2_LOG = 0x7F00000D,
		CIRCUTOR_ES_1_Z1_1 = 0x7F00000E,
		COM = 0x7F00000F,
		COM3_HISTORICAL = 0x7F000010,
		CU_EM = 0x7F000011,
		C_DEV_EPM_I1 = 0x7F000012,
		Coconut_B = 0x7F000013,
		Coconut_B1 = 0x7F000014,
		ComarIO = 0x7F000015,
		DD_MSG_TYPE_CaPa = 0x7F000016,
		DD_MSG_TYPE_VT_250kV = 0x7F000017,
		DD_MSG_TYPE_VT_617 = 0x7F000018,
		DD_MSG_TYPE_VT_6171 = 0x7F000019,
		DD_MSG_TYPE_VT_6172 = 0x7F00001A,
		DD_MSG_TYPE_VT_6173 = 0x7F00001B,
		DD_MSG_TYPE_VT_617_NEW = 0x7F00001C,
		DD_MSG_TYPE_VT_617_ONLINE = 0x7F00001D,
		DEVICE_ENVIS_ZPAS_Br = 0x7F00001E,
		DEVICE_ENVIS_ZPAS_S = 0x7F00001F,
		DEVICE_ENVIS_ZPAS_SD = 0x7F000020,
		DEVICE_FINDER = 0x7F000021,
		DEVICE_PULSAR = 0x7F000022,
		DEVICE_SMP_SIMON_PLUS = 0x7F000023,
		DEV_M4M4_PACK = 0x7F000024,
		DEV_NOVAR_PACK = 0x7F000025,
		DEV_REG3_PACK = 0x7F000026,
		DEV_SMD_PACK = 0x7F000027,
		DEV_SMLMN_PACK = 0x7F000028,
		DEV_SMYZ_PACK = 0x7F000029,
		DEV_TEMPERATURE_SENSOR_RTU = 0x7F00002A,
		DIRIS_B45 = 0x7F00002B,
		DIRIS_B45_WITH_LOG = 0x7F00002C,
		DIR_400 = 0x7F00002D,
		DIR_500 = 0x7F00002E,
		DL3 = 0x7F00002F,
		DR = 0x7F000030,
		DT6_MOD_BRAVOVEL_PAD = 0x7F000031,
		DT6_MOD_ZALREFEN = 0x7F000032,
		DT7_DT_AFR_EL = 0x7F000033,
		DT7_DT_AFR_ERR = 0x7F000034,
		DT7_DT_AFR_M = 0x7F000035,
		DT7_DT_AFR_RTU = 0x7F000036,
		DT7_DT_AFR_S = 0x7F000037,
		DT7_DT_AFR_SL = 0x7F000038,
		DT_PCB116_CT = 0x7F000039,
		DT_PCB118_PASSIVE = 0x7F00003A,
		DT_PCB118_ZZ = 0x7F00003B,
		DT_PCB136_CT_slave = 0x7F00003C,
		DT_SERVER = 0x7F00003D,
		DT_SKUPINA_ENERGOMER = 0x7F00003E,
		DT_SMP3 = 0x7F00003F,
		DT_SMP3N = 0x7F000040,
		DataLogMultiHarm4Rog3 = 0x7F000041,
		DataLogger = 0x7F000042,
		Digital = 0x7F000043,
		E11SUsb = 0x7F000044,
		E21SUsb = 0x7F000045,
		EBP_RCM = 0x7F000046,
		ED_i010MC01_MasterHmi = 0x7F000047,
		EK3_005 = 0x7F000048,
		EK633 = 0x7F000049,
		ES = 0x7F00004A,
		ESG = 0x7F00004B,
		ESMP1 = 0x7F00004C,
		ESMP2 = 0x7F00004D,
		ESMP221 = 0x7F00004E,
		ESMP2RF = 0x7F00004F,
		ESMP2SC = 0x7F000050,
		ESMP3IP = 0x7F000051,
		ESMPEIP = 0x7F000052,
		ESmartMDev = 0x7F000053,
		ESmpLogDev = 0x7F000054,
		EVEN1 = 0x7F000055,
		EVEN2 = 0x7F000056,
		EauAcoustFlowMeter = 0x7F000057,
		EfcSMP_pt500 = 0x7F000058,
		EhandSetHART = 0x7F000059,
		EitronL = 0x7F00005A,
		ElMeter = 0x7F00005B,
		ElectricityMeter = 0x7F00005C,
		EnergyMeter = 0x7F00005D,
		EvanDemVF = 0x7F00005E,
		FB = 0x7F00005F,
		FOS = 0x7F000060,
		FPA = 0x7F000061,
		FPA_ST = 0x7F000062,
		FPM_UNLICENSED = 0x7F000063,
		FREE_SPECTRUM_ANALYSER = 0x7F000064,
		GEX43 = 0x7F000065,
		GEX50 = 0x7F000066,
		GEX50_1 = 0x7F000067,
		GSM_MAIN = 0x7F000068,
		GSMmodem = 0x7F000069,
		GasTector = 0x7F00006A,
		HDF = 0x7F00006B,
		HD_FINDER = 0x7F00006C,
		HF_ANALYSER = 0x7F00006D,
		HWAPR = 0x7F00006E,
		INKA3 = 0x7F00006F,
		IQRF = 0x7F000070,
		IWMbsTcp = 0x7F000071,
		Ii866 = 0x7F000072,
		JE1323 = 0x7F000073,
		JaltaroM = 0x7F000074,
		JaltaroMs = 0x7F000075,
		JaltaroR = 0x7F000076,
		KOPM20MK3_MONOBLOCK = 0x7F000077,
		KV = 0x7F000078,
		KWZ = 0x7F000079,
		KWZ64 = 0x7F00007A,
		KWZ_7N2 = 0x7F00007B,
		LumelRE17 = 0x7F00007C,
		M = 0x7F00007D,
		MARKA144FIZ = 0x7F00007E,
		MARKA151 = 0x7F00007F,
		MARKA151_M = 0x7F000080,
		MARKA180_UZ = 0x7F000081,
		MARKA186_transformer = 0x7F000082,
		MARKA187 = 0x7F000083,
		MARKA188_1ABC = 0x7F000084,
		MARKA188_1DEZ = 0x7F000085,
		MARKA188_1FIZ = 0x7F000086,
		MARKA188_8N = 0x7F000087,
		MARKA192_IV02 = 0x7F000088,
		MARKA192_IV02x4 = 0x7F000089,
		MARKA192_IV02x8 = 0x7F00008A,
		MARKA197 = 0x7F00008B,
		MARKA197_F8 = 0x7F00008C,
		MARKA197_F8_UNI = 0x7F00008D,
		MARKA199_F8_1ABC = 0x7F00008E,
		MARKA199_F8_1DEZ = 0x7F00008F,
		MARKA199_F8_1FIZ = 0x7F000090,
		MARKA535_3zag = 0x7F000091,
		MARKA560 = 0x7F000092,
		MBUS = DT4_CM_EL_MBUS,
		MBus = 0x7F000094,
		MINI_BaX = 0x7F000095,
		MINI_BaXv2 = 0x7F000096,
		MMS_4A = 0x7F000097,
		MMS_6A_M = 0x7F000098,
		MM_4A = 0x7F000099,
		MODBUS = 0x7F00009A,
		MODBUS_7 = 0x7F00009B,
		MT181 = 0x7F00009C,
		Meter_EREG_TP_Compact = 0x7F00009D,
		Meter_EREG_TP_Terminal = 0x7F00009E,
		Meter_EREG_UT_Compact = 0x7F00009F,
		Miniam = 0x7F0000A0,
		Mys_my = 0x7F0000A1,
		NI610x = 0x7F0000A2,
		NONE1 = 0x7F0000A3,
		NONE2 = 0x7F0000A4,
		NOV = 0x7F0000A5,
		NOV10 = 0x7F0000A6,
		NOVAR = DT1_NOVAR,
		NOVAR_320 = 0x7F0000A8,
		NO_VAR_2 = 0x7F0000A9,
		NRC = DT1_NRC,
		NR_C_300 = 0x7F0000AB,
		NR_C_301 = 0x7F0000AC,
		Nik7611 = 0x7F0000AD,
		NoMechanics = 0x7F0000AE,
		NoVar_CT = 0x7F0000AF,
		NoVar_CT_IO = 0x7F0000B0,
		NoVar_CT_IO_ETH = 0x7F0000B1,
		NoVar_MK = 0x7F0000B2,
		ODD1 = 0x7F0000B3,
		ODD2 = 0x7F0000B4,
		OPTOR = 0x7F0000B5,
		PA33 = 0x7F0000B6,
		PA4 = 0x7F0000B7,
		PFC = 0x7F0000B8,
		PMS = 0x7F0000B9,
		POWERPAD_MAIN = 0x7F0000BA,
		PQE = 0x7F0000BB,
		PQI = 0x7F0000BC,
		PQI09 = 0x7F0000BD,
		PQRLS = 0x7F0000BE,
		PQRLS_VX = 0x7F0000BF,
		PowerAnalyzer = 0x7F0000C0,
		PowerAnalyzerPortable = 0x7F0000C1,
		PowerMeter = 0x7F0000C2,
		PowerMonitor = 0x7F0000C3,
		PowerQuality = 0x7F0000C4,
		PowerQualityMobile = 0x7F0000C5,
		Pulse = 0x7F0000C6,
		QNA = 0x7F0000C7,
		QUADETOR = 0x7F0000C8,
		QUADETOR_Shortened = 0x7F0000C9,
		RD = 0x7F0000CA,
		RD_PROTOTYPE = 0x7F0000CB,
		REST = 0x7F0000CC,
		REST_API = 0x7F0000CD,
		RFM_M = 0x7F0000CE,
		RGS40 = 0x7F0000CF,
		RMG1 = 0x7F0000D0,
		RMG3 = 0x7F0000D1,
		RMS = 0x7F0000D2,
		ROUTER = 0x7F0000D3,
		ROUTER_V4 = 0x7F0000D4,
		ROZ03 = 0x7F0000D5,
		S = 0x7F0000D6,
		SHM = 0x7F0000D7,
		SHM_PROTOTYPE = 0x7F0000D8,
		SHM_SQ = 0x7F0000D9,
		SHM_VEHICLE = 0x7F0000DA,
		SHORT_DIL = 0x7F0000DB,
		SIMONs = 0x7F0000DC,
		SL2 = 0x7F0000DD,
		SMART_METER = 0x7F0000DE,
		SMC = DT1_SMC,
		SMC144 = 0x7F0000E0,
		SMC2 = 0x7F0000E1,
		SMCA = DT1_SMCA,
		SMD = DT1_SMD,
		SMD_5PLUS = 0x7F0000E4,
		SMD_BM = 0x7F0000E5,
		SMD_L = 0x7F0000E6,
		SMD_SV = 0x7F0000E7,
		SMD_SV_IT = 0x7F0000E8,
		SMLMN = 0x7F0000E9,
		SMLXT = 0x7F0000EA,
		SMLmn_120_100 = 0x7F0000EB,
		SMM = 0x7F0000EC,
		SMP = DT1_SMP,
		SMP130 = 0x7F0000EE,
		SMP1Q = 0x7F0000EF,
		SMP3 = 0x7F0000F0,
		SMP40IO = 0x7F0000F1,
		SMPQ = 0x7F0000F2,
		SMPQC = 0x7F0000F3,
		SMPQD = 0x7F0000F4,
		SMPQE = 0x7F0000F5,
		SMPQM = 0x7F0000F6,
		SMP_24_48_96 = 0x7F0000F7,
		SMP_6U = 0x7F0000F8,
		SMP_Adapter_RS485 = 0x7F0000F9,
		SMP_NOVA_PC = 0x7F0000FA,
		SMP_P10_I4_B8 = 0x7F0000FB,
		SMP_P10_I4_C1 = 0x7F0000FC,
		SMP_P10_I4_I3 = 0x7F0000FD,
		SMP_PQ = 0x7F0000FE,
		SMP_RAM = 0x7F0000FF,
		SMP_RAM_PQ = 0x7F000100,
		SMP_x75 = 0x7F000101,
		SMY32T = 0x7F000102,
		SMYZ = DT1_SMY_SMZ,
		SMYZ32 = 0x7F000104,
		SMY_Z32T = 0x7F000105,
		SMyz = 0x7F000106,
		SPECTRUM_ANALYSER = 0x7F000107,
		SPECTRUM_ANALYSER_ST_HEAT_BASED = 0x7F000108,
		SPI10 = 0x7F000109,
		Seal = 0x7F00010A,
		Simo_me = 0x7F00010B,
		SimonP = 0x7F00010C,
		SimonPQ = 0x7F00010D,
		SimonPQ2 = 0x7F00010E,
		SimonsK = 0x7F00010F,
		Slmeria = 0x7F000110,
		SmartMeter = 0x7F000111,
		Smp = DT4_CM_QUADETOR_LONG,
		Smy = DT4_CM_QUADETOR_SHORT,
		Smy_z = 0x7F000114,
		SolarLC = 0x7F000115,
		Sumy_z_alfa = 0x7F000116,
		Sumy_z_alfaPro = 0x7F000117,
		Super_my = 0x7F000118,
		TESTER_GENERIC = 0x7F000119,
		T_F4_12 = 0x7F00011A,
		T_F4_R3 = 0x7F00011B,
		T_F4_UI = 0x7F00011C,
		T_F4_V = 0x7F00011D,
		T_F4_V_12 = 0x7F00011E,
		T_F4_V_R3 = 0x7F00011F,
		T_PLUS_MOBILITY = 0x7F000120,
		T_SIMON_PQ = 0x7F000121,
		T_SMP = 0x7F000122,
		T_SMP_DAC_OUT = 0x7F000123,
		T_SMP_ONLINE = 0x7F000124,
		UHF_ANALYSER = 0x7F000125,
		UI13 = 0x7F000126,
		UI14 = 0x7F000127,
		UI6 = 0x7F000128,
		UNDEFINED = 0x7F000129,
		UNKNOWN_DEVICE = 0x7F00012A,
		UOMZ_PM_IVE = 0x7F00012B,
		UPSQ = 0x7F00012C,
		Universal_Device = 0x7F00012D,
		Universal_eMeter = 0x7F00012E,
		VECTIS = 0x7F00012F,
		VECTIS_EXT = 0x7F000130,
		VECTIS_MAIN = 0x7F000131,
		VHF_ANALYSER = 0x7F000132,
		VS = 0x7F000133,
		XZERO = 0x7F000134,
		ZPA = 0x7F000135,
		ZPA78 = 0x7F000136,
		_1B90VHW = 0x7F000137,
		archUni = 0x7F000138,
		archUniA = 0x7F000139,
		dEON_USB = 0x7F00013A,
		e80 = 0x7F00013B,
		eDE_UNI_NP30 = 0x7F00013C,
		eDE_UNI_SMC = 0x7F00013D,
		eDE_UNI_SMC2 = 0x7F00013E,
		eDE_UNI_SMD = 0x7F00013F,
		eDE_UNI_SML5 = 0x7F000140,
		eDE_UNI_SMY12 = 0x7F000141,
		eDT_NOV40 = 0x7F000142,
		eDT_NRC = 0x7F000143,
		eDT_SMC = 0x7F000144,
		eDT_SMLMN = 0x7F000145,
		eDT_SMYZ = 0x7F000146,
		eDT_SNAP33 = 0x7F000147,
		nedefinovano = DT1_None,
		smpAFR = 0x7F000149,
		smpARTIQ144 = 0x7F00014A,
		smpARTIQ144L = 0x7F00014B,
		smpARTIQ144LL = 0x7F00014C,
		smpARTIQ144S = 0x7F00014D,
		smpARTIQ235 = 0x7F00014E,
		smpNOVAR2400 = 0x7F00014F,
		smpNOVAR2600 = 0x7F000150,
		smpPA144 = 0x7F000151,
		smpPA144Q = 0x7F000152,
		smpPA33 = 0x7F000153,
		smpSMC133 = 0x7F000154,
		smpSMC144 = 0x7F000155,
		smpSMC235 = 0x7F000156,
		smpSMC235R = 0x7F000157,
		smpSMD101L = 0x7F000158,
		smpSMD101LL = 0x7F000159,
		smpSMD101S = 0x7F00015A,
		smpSMD101SS = 0x7F00015B,
		smpSMD113 = 0x7F00015C,
		smpSMD113L = 0x7F00015D,
		smpSMD113S = 0x7F00015E,
		smpSML = 0x7F00015F,
		smpSML133 = 0x7F000160,
		smpSMM = 0x7F000161,
		smpSMP = 0x7F000162,
		smpSMPQ = 0x7F000163,
		smpSMV = 0x7F000164,
		smpSMY133H = 0x7F000165,
		smpSMY133P = 0x7F000166,
		smpSMY33 = 0x7F000167,
		smpSMZ133 = 0x7F000168,
		smpStNOVAR1121 = 0x7F000169,
		smpStNRC = 0x7F00016A,
		smpStSIMON_Plus = 0x7F00016B,
		smpStSMC = 0x7F00016C,
		smpStSMD101 = 0x7F00016D,
		smpStSMZ = 0x7F00016E,
		smpStSimonPQ = 0x7F00016F,
		smpUMD = 0x7F000170,
		ЕК6_008S = 0x7F000171,
		ЕК6_011S = 0x7F000172,
		ЕК6_012S = 0x7F000173,
		ЕК6_012_РТ = 0x7F000174,
		ЕК6_013S = 0x7F000175,
		ЕК6_014S = 0x7F000176,
		ЕК6_020S = 0x7F000177,
		ЕК6_021 = 0x7F000178,
		ЕК6_022 = 0x7F000179,
		ЕК6_023 = 0x7F00017A,
		ЕК6_500 = 0x7F00017B,
		ЕК6_501 = 0x7F00017C,
		КЭ_5310 = 0x7F00017D,
		КЭ_5312 = 0x7F00017E,
		КЭ_5315 = 0x7F00017F,
		КЭ_5321 = 0x7F000180,
		МТ5_001 = 0x7F000181,
	}
}
