using System.Windows.Forms;
using DevExpress.XtraEditors;

using ENVIS.Model;
using Resources;


namespace QUADETOR.GUILib
{
    /// <summary>
    /// User Control для отображения и записи идентификационных записей и record'ов
    /// </summary>
    public partial class SMYIdentifyPanel : XtraUserControl
    {
        #region Constructor
        public SMYIdentifyPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since Translate overwrites the designer's texts
            // with localized resources.
            Translate();
        }
        #endregion
    }
}
