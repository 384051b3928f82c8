/*
 * A toggle button whose default style is looked up under its own type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
namespace DevExpress.Xpf.Ribbon {
    public class ShowAutoHidePopupButton : ToggleButton {
        public ShowAutoHidePopupButton() {
            DefaultStyleKey = typeof(ShowAutoHidePopupButton);
        }
    }
}
