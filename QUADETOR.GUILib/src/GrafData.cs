using System.Collections.Generic;
using ZedGraph;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Selection and cursor state of a Graf: the selected curve, whether its Y axis rather than
    /// the curve is selected, the cursors (at most two points) and which cursor's vertical and
    /// horizontal line the mouse is dragging (-1 for none).
    /// </summary>
    public class GrafData
    {
        public int selCurve;
        public bool Curve_X_Ax;
        public List<PointPair> KurzorPos;

        public int kurzorXMoved;
        public int kurzorYMoved;

        public GrafData(int selectedCurve, bool Cur_X_ax)
        {
            this.selCurve = selectedCurve;
            this.Curve_X_Ax = Cur_X_ax;
            this.KurzorPos = new List<PointPair>();
            kurzorXMoved = -1;
            kurzorYMoved = -1;
        }
    }
}
