/*
 * Supplies a ribbon popup that builds no content of its own and uses a border control whose
 * template is only a ContentPresenter, so content shows without border chrome. The popup's default
 * style is keyed to its own type.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
namespace DevExpress.Xpf.Ribbon {
    public class RibbonAutoHidePopup : BarPopupBase {
        static RibbonAutoHidePopup() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonAutoHidePopup), 
                new FrameworkPropertyMetadata(typeof(RibbonAutoHidePopup)));
        }
        public RibbonAutoHidePopup() { }
        protected override object CreatePopupContent() {
            // Null means no content is built here.
            return null;
        }

        protected override PopupBorderControl CreateBorderControl() {
            return new RibbonAutoHidePopupBorderControl();
        }
    }

    class RibbonAutoHidePopupBorderControl:PopupBorderControl {
        public RibbonAutoHidePopupBorderControl() {
            ControlTemplate template = new ControlTemplate {
                TargetType = typeof (RibbonAutoHidePopupBorderControl)
            };
            template.VisualTree = new FrameworkElementFactory(typeof(ContentPresenter));
            // Sealing freezes the template before it is assigned.
            template.Seal();
            Template = template;
        }
    }
}
