/*
 * Ties a DevExpress editor or split container to a value stored through RegENVIS under key and the
 * control's Name. Bind loads the stored value at once and writes it back when it changes.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

using QUADETOR.Lib;
using QUADETOR.Types;


namespace QUADETOR.GUILib
{
    public class RegEnvisGUI
    {
        /// <summary>
        /// defVal applies when nothing is stored. Editors save only on Validating and only if the
        /// user changed the text. A split container saves on every position change.
        /// </summary>
        static public void Bind(Control c, string key, string defVal)
        {
            var txt = c as TextEdit;
            if (txt != null)
            {
                txt.Text = RegENVIS.ReadS(key, txt.Name, defVal);
                txt.Validating += (object sender, System.ComponentModel.CancelEventArgs ee) => 
                {
                    if (txt.IsModified)
                    {
                        RegENVIS.writeStringS(key, txt.Name, txt.Text);
                    }
                };
            }
            // In DevExpress a ButtonEdit is also a TextEdit, and a ComboBoxEdit is also a
            // ButtonEdit, so such controls match the earlier casts too and get one Validating
            // handler per match.
            var btx = c as ButtonEdit;
            if (btx != null)
            {
                btx.Text = RegENVIS.ReadS(key, btx.Name, defVal);
                btx.Validating += (object sender, System.ComponentModel.CancelEventArgs ee) =>
                {
                    if (btx.IsModified)
                    {
                        RegENVIS.writeStringS(key, btx.Name, btx.Text);
                    }
                };
            }
            var cbx = c as ComboBoxEdit;
            if (cbx != null)
            {
                cbx.Text = RegENVIS.ReadS(key, cbx.Name, defVal);
                cbx.Validating += (object sender, System.ComponentModel.CancelEventArgs ee) =>
                {
                    if (cbx.IsModified)
                    {
                        RegENVIS.writeStringS(key, cbx.Name, cbx.Text);
                    }
                };
            }
            var sc = c as SplitContainerControl;
            if (sc != null)
            {
                // The stored string is converted with ToInt before it is applied as the splitter
                // position.
                sc.SplitterPosition = RegENVIS.ReadS(key, sc.Name, defVal).ToInt();

                sc.SplitterPositionChanged += delegate(object sender, EventArgs ee)
                {
                    RegENVIS.writeStringS(key, sc.Name, sc.SplitterPosition.ToString());
                };
            }
        }
    }
}
