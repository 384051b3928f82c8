namespace Client
{
    /// <summary>
    /// Fixed build and version values of the online client (the generation of its PNL_MQTT's
    /// "2.5.24.17692"); FullVersionInfo combines them into one display string.
    /// </summary>
    public static class VersionInformation
    {
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string ReleaseType = "R";
        public const string AssemblyName = "ENVIS.Online Client";

        public static string FullVersionInfo
        {
            get { return string.Format("{0} rev. {1} {2}", AssemblyName, AssemblyFileVersion, ReleaseType); }
        }
    }
}
