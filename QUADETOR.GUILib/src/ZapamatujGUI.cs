using System;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Remembers where a window was: its position, size and state are kept in the registry under
    /// "Forms\&lt;name&gt;" and put back when the window is shown again.
    /// </summary>
    public static class ZapamatujGUI
    {
        const string Key = "Forms\\";

        /// <summary>
        /// Puts back the saved position, size and state (each only when its flag is set) and saves
        /// them again when the form closes. A saved position that is on no screen is ignored.
        /// </summary>
        public static void LoadLocation(Form form, string name, bool location, bool size, bool state)
        {
            if (form == null)
                return;
            string key = Key + name;
            int x = RegENVIS.Read(key, "X", int.MinValue);
            int y = RegENVIS.Read(key, "Y", int.MinValue);
            int w = RegENVIS.Read(key, "Width", 0);
            int h = RegENVIS.Read(key, "Height", 0);
            int s = RegENVIS.Read(key, "State", (int)FormWindowState.Normal);

            if (size && w > 0 && h > 0)
                form.Size = new Size(w, h);
            if (location && x != int.MinValue && y != int.MinValue)
            {
                Rectangle r = new Rectangle(x, y, form.Width, form.Height);
                foreach (Screen sc in Screen.AllScreens)
                {
                    if (sc.WorkingArea.IntersectsWith(r))
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = new Point(x, y);
                        break;
                    }
                }
            }
            if (state && s == (int)FormWindowState.Maximized)
                form.WindowState = FormWindowState.Maximized;

            form.FormClosing += delegate
            {
                SaveLocation(form, name);
            };
        }

        /// <summary>Stores the form's normal bounds and whether it is maximized.</summary>
        public static void SaveLocation(Form form, string name)
        {
            string key = Key + name;
            Rectangle b = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            RegENVIS.writeInt(key, "X", b.X);
            RegENVIS.writeInt(key, "Y", b.Y);
            RegENVIS.writeInt(key, "Width", b.Width);
            RegENVIS.writeInt(key, "Height", b.Height);
            RegENVIS.writeInt(key, "State", form.WindowState == FormWindowState.Maximized ? (int)FormWindowState.Maximized : (int)FormWindowState.Normal);
        }
    }
}
