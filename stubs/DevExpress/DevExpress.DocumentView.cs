// Stand-in for the DevExpress namespace DevExpress.DocumentView (not served by any registry): members as the project calls them.
namespace DevExpress.DocumentView
{
    public enum PageBorderVisibility { None, AllWithoutSelection, All }
}
