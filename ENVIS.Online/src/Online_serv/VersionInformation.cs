/*
 * Holds the service's build constants. AssemblyName also supplies the service name used by
 * Service1 and ProjectInstaller.
 */
namespace ENVIS.Online_serv
{
   public static class VersionInformation
    {
        public const string WCREV = "8828";
        public const string MajorVersion = "1.2";
        public const string MinorVersion = "37.8828";
        public const string AssemblyFileVersion = "1.2.37.8828";
        public const string AssemblyVersion = "1.2.37.8828";
        public const string WCDATE = "2017/07/26 14:45:42";
        public const string WCBUILD = "2017/08/10 15:33:04";
        public const string ReleaseType = "R";
        public const string AssemblyName = "ENVIS.Online";

	    public static string FullVersionInfo
	    {	
		    get {
			    // Index 3 comes before index 2, so the result reads "ENVIS.Online rev. 1.2.37.8828
			    // (1.2.37.8828) R".
			    return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion); }
	    }
    }
}
