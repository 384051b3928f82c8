namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Flags of the stored device type (SmpIdentifyDB.DeviceTypeDB); 0x0C are the bits the analog scaling checks.
    /// </summary>
    public static class DeviceTypeDB
    {
        public const ushort ch3corr = 0x04;
        public const ushort ch6 = 0x08;
    }
}
