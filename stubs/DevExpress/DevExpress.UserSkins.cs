// Stand-in for the DevExpress namespace DevExpress.UserSkins (not served by any registry): members as the project calls them.
namespace DevExpress.UserSkins
{
    /// <summary>The extra skins (none here: the plain look is used).</summary>
    public static class BonusSkins
    {
        public static void Register() { }
    }
}
