// Stand-in for the DevExpress namespace DevExpress.XtraBars.Docking2010 (not served by any registry): members as the project calls them.
using System;

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(XtraEditors.ButtonPanel.IBaseButton button) { Button = button; }
        public XtraEditors.ButtonPanel.IBaseButton Button { get; private set; }
    }
}
