/*
 * Part of the unified main memory panel: SetFromGUI104 copies the numeric editors for the 104
 * settings into a UniversalConfigs object under fixed keys for index ic, and b104Default_Click
 * fills most of those editors with preset values. It also holds clipboard wrappers that retry
 * once, display text for the tree list's second-level nodes, and disposal of the panel's
 * components.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.Windows.Forms;
using DevExpress.Utils;
using QUADETOR.Structures;
using DevExpress.XtraTreeList.Columns;
using System.ComponentModel;

// Unified MainMemory Panel
namespace QUADETOR.GUILib
{
    public partial class C_UNI_MM : AbstractSettingUniPanel
    {
        #region Set to GUI
        private void SetFromGUI104( UniversalConfigs uni )
        {
            // Any exception from a cast or a SetValue call is logged and swallowed, so keys
            // written before the failure keep their new values and the rest are left as they were.
            try
            {
                // Only ver104 == 1 writes anything; 0 returns at once and any other value also
                // falls through with no change.
                if ( ver104 == 0 ) return;
                if ( ver104 == 1 )
                {
                    uni.SetValue<int>( ic, "104CA", ( int )n104CA.Value );
                    uni.SetValue<byte>( ic, "104sCA", ( byte )n104sOfCA.Value );
                    uni.SetValue<byte>( ic, "104sCOT", ( byte )n104sOfCOT.Value );
                    uni.SetValue<byte>( ic, "104sOA", ( byte )n104sOfOA.Value );
                    uni.SetValue<ushort>( ic, "104port", ( ushort )n104Port.Value );
                    uni.SetValue<ushort>( ic, "104K", ( ushort )n104K.Value );
                    uni.SetValue<ushort>( ic, "104W", ( ushort )n104W.Value );
                    uni.SetValue<ushort>( ic, "104T1", ( ushort )n104T1.Value );
                    uni.SetValue<ushort>( ic, "104T2", ( ushort )n104T2.Value );
                    uni.SetValue<ushort>( ic, "104T3", ( ushort )n104T3.Value );
                    // Three editor values are packed into one int as low, middle and high byte: 1,
                    // 2 and 3 give 1 + 2*256 + 3*65536 = 197121; a part above 255 would spill into
                    // the next part.
                    uni.SetValue<int>( ic, "104Esd", ( int )n104EONStavD1.Value + ( int )n104EONStavD2.Value * 256 + ( int )n104EONStavD3.Value * 65536 );
                    uni.SetValue<int>( ic, "104Edi3", ( int )n104EONDI31.Value + ( int )n104EONDI32.Value * 256 + ( int )n104EONDI33.Value * 65536 );
                    uni.SetValue<int>( ic, "104Edi4", ( int )n104EONDI41.Value + ( int )n104EONDI42.Value * 256 + ( int )n104EONDI43.Value * 65536 );
                    uni.SetValue<int>( ic, "104Enes", ( int )n104EONNes1.Value + ( int )n104EONNes2.Value * 256 + ( int )n104EONNes3.Value * 65536 );
                    uni.SetValue<int>( ic, "104Eu12", ( int )n104EONU121.Value + ( int )n104EONU122.Value * 256 + ( int )n104EONU123.Value * 65536 );
                    uni.SetValue<int>( ic, "104E3p", ( int )n104EON3P1.Value + ( int )n104EON3P2.Value * 256 + ( int )n104EON3P3.Value * 65536 );
                    uni.SetValue<int>( ic, "104E3q", ( int )n104EON3Q1.Value + ( int )n104EON3Q2.Value * 256 + ( int )n104EON3Q3.Value * 65536 );
                    uni.SetValue<int>( ic, "104Eps", ( int )n104EONpersend.Value );
                }
            }
            catch ( Exception ex )
            {
                log.Error( ex );
            }
        }

        #region 104
        /// <summary>
        /// Resets the framing sizes, port, K, W and T1 to T3; n104CA and the packed fields are left
        /// untouched.
        /// </summary>
        private void b104Default_Click( object sender, EventArgs e )
        {
            GuiHelper.setNumValueTT( n104sOfCA, 2 );
            GuiHelper.setNumValueTT( n104sOfCOT, 2 );
            GuiHelper.setNumValueTT( n104sOfOA, 3 );
            GuiHelper.setNumValueTT( n104Port, 2404 );
            GuiHelper.setNumValueTT( n104K, 12 );
            GuiHelper.setNumValueTT( n104W, 8 );
            GuiHelper.setNumValueTT( n104T1, 15 );
            GuiHelper.setNumValueTT( n104T2, 10 );
            GuiHelper.setNumValueTT( n104T3, 20 );
        }

        #endregion

        #endregion

        #region TMP
        private void list104_CellValueChanged( object sender, CellValueChangedEventArgs e )
        {
        }
        private void list104_CellValueChanging( object sender, CellValueChangedEventArgs e )
        {
        }
        private void list104_CustomDrawNodeCell( object sender, CustomDrawNodeCellEventArgs e )
        {
        }
        private void list104_CustomNodeCellEdit( object sender, GetCustomNodeCellEditEventArgs e )
        {
        }
        private void list104_ShowingEditor( object sender, CancelEventArgs e )
        {
        }
        #endregion



        /// <summary>
        /// Clipboard access can fail for a moment while another process holds it, so the call is
        /// tried a second time; only the second failure is logged, and the caller is never told.
        /// </summary>
        public void ClipboardSetText( string s )
        {
            try
            {
                Clipboard.SetText( s );
            }
            catch ( Exception )
            {
                try
                {
                    Clipboard.SetText( s );
                }
                catch ( Exception ex )
                {
                    log.Error( ex );
                }
            }
        }

        public string ClipboardGetText()
        {
            // Stays empty if both reads fail, so callers cannot tell a failed read from an empty
            // clipboard.
            string s = "";
            try
            {
                s = Clipboard.GetText();
            }
            catch ( Exception )
            {
                try
                {
                    s = Clipboard.GetText();
                }
                catch ( Exception ex )
                {
                    log.Error( ex );
                }
            }
            return s;
        }

        private void tl_CustomColumnDisplayText( object sender, CustomColumnDisplayTextEventArgs e )
        {
            TreeListNode node = e.Node;
            // Only level-2 nodes in treeListColumn1 get a prefix made from the node's index: index
            // 3 gives 3*2 + 0x6002 = 24584, shown as "24584 : " plus the value; a value that is
            // not a string adds nothing after the colon.
            if ( node != null && node.Level == 2 && e.Column == treeListColumn1 )
                e.DisplayText = ( ( tl.GetNodeIndex( e.Node ) * 2 ) + 0x6002 ).ToString() + " : " + ( e.Value as string );
        }

        /// <summary>
        /// Освобождение
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit dispose, not on the finalizer
            // path, and the base class is disposed in both cases.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
    }
}
