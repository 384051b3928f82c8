namespace ENVIS.Facade
{
    /// <summary>
    /// Phase codes of a PQ event record (its Phase field). With bit 7 set the event concerns
    /// several phases and bits 0-2 name them; otherwise the value is the single phase position
    /// (0-2) or 4 for all three phases (see UniArchiveBase.GetPhase).
    /// </summary>
    public static class EvPhaseMask
    {
        public const int PH1 = 0x01;
        public const int PH2 = 0x02;
        public const int PH3 = 0x04;
        public const int ALLPHASE = 0x80;

        public const int Ph1Pos = 0;
        public const int Ph2Pos = 1;
        public const int Ph3Pos = 2;
        public const int Ph123Pos = 4;
    }

    /// <summary>
    /// Event type codes of a PQ event record (its Type field), as SmpArchivePQEventDB.eventTypeTable
    /// names them.
    /// </summary>
    public static class EvType
    {
        public const int Swell = 1;
        /// <summary>Voltage dip (residual voltage).</summary>
        public const int Res = 2;
        public const int Intr = 3;
        public const int Imax = 8;
        /// <summary>Rapid voltage change (ΔU).</summary>
        public const int DUpPP = 9;
        /// <summary>Rapid current/voltage surge (RCS).</summary>
        public const int RVCS = 10;
    }

    /// <summary>Which nominal value an event curve is related to.</summary>
    public static class NominalValue
    {
        public const byte None = 0;
        public const byte U = 1;
        public const byte I = 2;
    }
}
