/*
 * Marks the settings form hosting this panel, three Parent levels up, by setting its
 * DisconnectOnSend flag to true.
 */
using System.Net.Sockets;
using QUADETOR;
using QUADETOR.GUILib;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using QUADETOR.Communication;
using ENVIS.Model;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Localization;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_Install_KLASA : AbstractSettingUniPanel
    {

        public void ResetOnDisconnect()
        {
            // A missing parent, or an ancestor that is not a SettingFormUNI, makes the assignment
            // throw; the empty catch ignores that, and no flag is set.
            try
            {
                (this.Parent.Parent.Parent as SettingFormUNI).DisconnectOnSend = true;
            }
            catch
            {

            }
        }
    }
}
