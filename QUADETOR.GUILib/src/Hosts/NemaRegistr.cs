namespace QUADETOR.GUILib
{
    /// <summary>
    /// Config groups read by number rather than by name. Group 1 is the device's own group
    /// (ProjectVersion, SoftwareVersion, GUID).
    /// </summary>
    public static class NemaRegistr
    {
        public const int DEFAULT = 1;
    }
}
