// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo (not served by any registry): members as the project calls them.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    /// <summary>Layout of a banded view: one entry per visible top band, a row high and as wide as the band.</summary>
    public class BandedGridViewInfo : GridViewInfo
    {
        public BandedGridViewInfo(BandedGridView view) : base(view) { }
        public List<GridBandInfoArgs> BandsInfo
        {
            get
            {
                var l = new List<GridBandInfoArgs>();
                var v = View as BandedGridView;
                if (v == null) return l;
                int x = 0, h = CalcRowHeight();
                foreach (GridBand b in v.Bands)
                    if (b.Visible) { l.Add(new GridBandInfoArgs { Band = b, Bounds = new Rectangle(x, 0, b.Width, h) }); x += b.Width; }
                return l;
            }
        }
    }

    public class GridBandInfoArgs
    {
        public GridBand Band { get; set; }
        public Rectangle Bounds { get; set; }
    }
    public class AdvBandedGridViewInfo : BandedGridViewInfo { public AdvBandedGridViewInfo(AdvBandedGridView view) : base(view) { } }

    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get; set; }
        public bool InBandPanel { get { return HitTest == GridHitTest.Band || HitTest == GridHitTest.BandPanel; } }
    }
}
