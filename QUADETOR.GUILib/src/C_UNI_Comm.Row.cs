/*
 * Defines a private nested type for the C_UNI_Comm panel that pairs a name with four settable
 * boolean flags: ETH, USB, COM1 and COM2.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Resources;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_Comm : AbstractSettingUniPanel
    {

        private class Row
        {
            /// <summary>
            /// Copies each argument into its matching property without validation, so a null name
            /// is stored as given.
            /// </summary>
            public Row(string name, bool eTH, bool uSB, bool cOM1, bool cOM2)
            {
                Name = name;
                ETH = eTH;
                USB = uSB;
                COM1 = cOM1;
                COM2 = cOM2;
            }
            public string Name { get; set; }
            public bool ETH { get; set; }
            public bool USB { get; set; }
            public bool COM1 { get; set; }
            public bool COM2 { get; set; }
        };
    }
}
