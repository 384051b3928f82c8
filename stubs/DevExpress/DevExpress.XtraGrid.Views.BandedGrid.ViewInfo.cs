// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo (not served by any registry): members as the project calls them.
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridViewInfo : GridViewInfo { public BandedGridViewInfo(BandedGridView view) : base(view) { } }
    public class AdvBandedGridViewInfo : BandedGridViewInfo { public AdvBandedGridViewInfo(AdvBandedGridView view) : base(view) { } }

    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get; set; }
        public bool InBandPanel { get { return HitTest == GridHitTest.Band || HitTest == GridHitTest.BandPanel; } }
    }
}
