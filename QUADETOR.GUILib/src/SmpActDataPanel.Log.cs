/*
 * Gives the panel one log4net logger shared by every instance.
 */
using log4net;
using DevExpress.XtraEditors;


namespace QUADETOR.GUILib 
{
    public partial class SmpActDataPanel : XtraUserControl
    {
        /// <summary>
        /// Named after this type, even when subclasses log through it.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(SmpActDataPanel));
    }
}
