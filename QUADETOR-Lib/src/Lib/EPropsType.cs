namespace QUADETOR.Lib
{
    /// <summary>
    /// Codes must fit a ushort.
    /// </summary>
    public enum EPropsType : ushort
    {
        SM = 0x30,
        Simon = 0x18,
        Novar = 0x40,
        SMC_Comar = 0x50,
        SMD = 0x58,
        EM = 0x60,
        Modem = 0x80,
        KLASA = 0x100,
        KWZ = 0x1001,
        ZPA = 0x1002,
        NZR = 0x1003,
        IOd = 0x2001,
        MBUS = 0x3001,
        REST = 0x4001,
        Universal = 0x8000,
        UniversalF4 = 0x8001,
        Virtual = 0x8002,
        RC = 0x90,
        Pegas = 0x08,
        PQT = 0x10,
        Sydam = 0x20,
        Peggy = 0x0C,
        Hades = 0x38,
        /// <summary>
        /// Evaluates to 0x3000.
        /// </summary>
        AFR = 0x1000 * 3,
        /// <summary>
        /// Decoded together with SMD (CIdentificationI.CreatePropsTypes).
        /// </summary>
        SMC_Prinolor = 0x51,
        // Props types with no value known from the code: distinct values only.
        NA3500_Dsp = 0x8003,
        TYPEARR = 0x8004,
        SMP3 = 0x8005,
        SMP8single = 0x8006,
        NoMeasure = 0xFFFF,
        /// <summary>
        /// Zero, so a default-initialized value reads as Undefined.
        /// </summary>
        Undefined = 0,
    };
}
