// Stand-in for the DevExpress namespace DevExpress.XtraEditors.ButtonsPanelControl (not served by any registry): members as the project calls them.
using System.Collections.Generic;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    /// <summary>
    /// Imitates DevExpress group box header buttons; the long GroupBoxButton constructor drops
    /// useCaption, groupIndex, superTip, useImage and visibleIndex, which the library's button
    /// keeps.
    /// </summary>
    public class ButtonImageOptions : Utils.ImageOptions { }

    /// <summary>A button in a group box header.</summary>
    public class GroupBoxButton : IBaseButton, IButtonProperties
    {
        public IButtonProperties Properties { get { return this; } }
        public GroupBoxButton() { }
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, XtraBars.Docking2010.ButtonStyle style, string toolTip, int groupIndex, bool enabled, Utils.SuperToolTip superTip, bool useImage, bool isChecked, bool visible, object tag, int visibleIndex)
        { Caption = caption; ImageOptions = imageOptions ?? new ButtonImageOptions(); Style = style; ToolTip = toolTip; Enabled = enabled; Visible = visible; Checked = isChecked; Tag = tag; }
        public string Caption { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public XtraBars.Docking2010.ButtonStyle Style { get; set; }
        public ButtonImageOptions ImageOptions { get; private set; } = new ButtonImageOptions();
    }

    public class GroupBoxButtonCollection : List<IBaseButton>
    {
        public void AddRange(IBaseButton[] buttons) { base.AddRange(buttons); }
    }
}
