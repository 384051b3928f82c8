// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.BandedGrid.Customization (not served by any registry): members as the project calls them.
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.BandedGrid.Customization
{
    /// <summary>The band/column customization window (not offered here).</summary>
    public class BandedCustomizationForm : Form { }
}
