// Stand-in for the DevExpress namespace DevExpress.XtraEditors.ViewInfo (not served by any registry): members as the project calls them.
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>An in-place editor's layout (nothing is drawn here).</summary>
    public class BaseEditViewInfo
    {
        public Rectangle Bounds { get; set; }
        public object EditValue { get; set; }
        public string DisplayText { get; set; }
        public Utils.AppearanceObject PaintAppearance { get; } = new Utils.AppearanceObject();
        public virtual void CalcViewInfo(Graphics g) { }
        public virtual void CalcViewInfo(Graphics g, System.Windows.Forms.MouseButtons buttons, Point mousePosition, Rectangle bounds) { Bounds = bounds; }
    }
    public class TextEditViewInfo : BaseEditViewInfo { }
    public class ButtonEditViewInfo : TextEditViewInfo { }
}
