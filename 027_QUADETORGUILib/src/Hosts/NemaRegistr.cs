namespace QUADETOR.GUILib
{
    /// <summary>
    /// Config groups read by number rather than by name. Group 1 is the device's own group
    /// (ProjectVersion, SoftwareVersion, GUID), the one Calibration_EN_61557_12.3 and C_UNI_Comm read as 1.
    /// </summary>
    public static class NemaRegistr
    {
        public const int DEFAULT = 1;
    }
}
