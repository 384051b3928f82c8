/*
 * Shared helpers for a DevExpress WinForms interface: grid columns that record a unit and whether
 * a multiplier applies, event-log groups built as filter criteria with a matching type-to-group
 * lookup, skin setup, image brushes that mark value and data states, tab-separated clipboard copy
 * from a tree list, and plugin context-menu building. GrafFunctions.LogGroups stays null until
 * setLOGGroups runs, and its array order lines up with the indexes that LogGroup.GetGroupByType
 * returns (Error 0, ArchiveError 1, Warning 2, IOChange 3, ConfigChange 4, ClearArchives 5, Clear
 * 6). Plugin menu items carry an object array of plugin, records and archives in their Tag, which
 * is how RemoveAllPluginMenu later finds and removes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ENVIS.Model;
using DevExpress.Data.Filtering;
using QUADETOR.Lib;
using QUADETOR.GUILib.Resources;
using log4net;
using Resources;
using Zap = QUADETOR.Lib.Zapamatuj;

namespace QUADETOR.GUILib {

    /// <summary>
    /// Banded grid column that stores the unit text and whether the mul factor should be applied to
    /// its values.
    /// </summary>
    public class MyGridColumn : DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn {
        public string unit;
        public bool energy;
        public bool cos;
        /// <summary>
        /// Factor that defaults to 1, so a column whose useMul stays true shows values unchanged
        /// until mul is set.
        /// </summary>
        public double mul = 1;
        public bool useMul = true;


        /// <summary>
        /// When either cas or energy is true, useMul is forced off whatever the unit is. Otherwise
        /// the multiplier is turned off for dimensionless or special units (s, %, °, -, blank
        /// strings, IO). Unlike the single-argument constructor, "ms" is not in this list, so an
        /// "ms" column keeps useMul true here.
        /// </summary>
        public MyGridColumn(String velicina, bool cas, bool energy, bool cos) {
            unit = velicina;
            this.energy = energy;
            this.cos = cos;
            // Non-short-circuit OR; both operands are plain bools, so the result matches ||.
            if (cas | energy) {
                useMul = false;
            } else {
                useMul = !(velicina == "s" || velicina == "%" || velicina == "°" || velicina == "-" || velicina == "" || velicina == " "
                    || velicina == "  " || velicina == "IO");
            }
        }

        /// <summary>
        /// Sets only unit and useMul, leaving energy and cos false. Here "ms" also turns the
        /// multiplier off.
        /// </summary>
        public MyGridColumn(String velicina) {
            unit = velicina;
            useMul = !(velicina == "s" || velicina == "ms" || velicina == "%" || velicina == "°" || velicina == "-"
                || velicina == "" || velicina == " " || velicina == "  " || velicina == "IO");
        }
    }


    public class GrafFunctions {
        private static readonly ILog Log = LogManager.GetLogger(typeof(GrafFunctions));

        public static LogGroup[] LogGroups;

        /// <summary>
        /// Must run before LogGroups is read. Each group pairs a translated name and icon with a
        /// CriteriaOperator on key.EventTypeId, built from inclusive Between ranges and In lists,
        /// with the two combined by OR for Error. Keep this order in step with GetGroupByType,
        /// whose return value is used as the index into this array.
        /// </summary>
        public static void setLOGGroups() {
            LogGroups = new LogGroup[] {
                                           new LogGroup(GlobalTR.Error,              new BetweenOperator("key.EventTypeId", 0x0300, 0x03ff) | new InOperator("key.EventTypeId",new int[]{2,7,13,34,0x020b,0x020c,0x020d,0x020e,0x020f,0x0210, 0x0212,0x0217,0x0218}),        QUADETOR.GUILib.Resources.UserIcons.ICO_stop),
                                           new LogGroup(GlobalTR.ArchiveError,       new BetweenOperator("key.EventTypeId", 0x01f8,0x020a),       QUADETOR.GUILib.Resources.UserIcons.ICO_ArchError),
                                           new LogGroup(GlobalTR.Warning,            new InOperator("key.EventTypeId",new int[]{1,3,4,8,10,11,12,14,502,503,0x0215,0x0216}),        QUADETOR.GUILib.Resources.UserIcons.dfrgui_exe_I008d_0409),
                                           new LogGroup(GlobalTR.IOChange,           new InOperator("key.EventTypeId",new int[]{5,6,0x42,0x0211}),        QUADETOR.GUILib.Resources.UserIcons.ICO_IOChange),
                                           new LogGroup(GlobalTR.ConfigChange,       new BetweenOperator("key.EventTypeId", 0x100,0x1f0),       QUADETOR.GUILib.Resources.UserIcons.ICO_Config),
                                           new LogGroup(GlobalTR.ClearArchives,      new BetweenOperator("key.EventTypeId", 0x60, 0x6c),        QUADETOR.GUILib.Resources.UserIcons.ICO_ClearArchive),
                                           new LogGroup(GlobalTR.Clear,              new BetweenOperator("key.EventTypeId", 0x6d, 0x71),        QUADETOR.GUILib.Resources.UserIcons.ICO_CLEAR),

                                       };
        }

        /// <summary>The skin with its colour swatch (palette); an empty swatch keeps the skin's own.</summary>
        public static void setSkin(string skin, DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel, string swatch) {
            // The base skin is applied first. The swatch is then layered on top only for a real
            // skin name, because the Windows XP theme has no palette.
            setSkin(skin, defaultLookAndFeel);
            if (defaultLookAndFeel != null && !string.IsNullOrEmpty(swatch) && skin != "Windows XP Theme")
                defaultLookAndFeel.LookAndFeel.SetSkinStyle(skin, swatch);
        }

        public static void setSkin(string skin, DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel) {
            try {
                if (defaultLookAndFeel != null) {
                    // The XP theme is a flag and not a skin name, so it is set directly and
                    // SetSkinStyle is skipped.
                    if (skin == "Windows XP Theme") {
                        defaultLookAndFeel.LookAndFeel.UseWindowsXPTheme = true;
                    } else {
                        // When Zap.isTobiska() returns true, the DevExpress bonus skins are
                        // registered before SetSkinStyle, so that names from that set can be
                        // resolved.
                        if (Zap.isTobiska()) {
                            DevExpress.UserSkins.BonusSkins.Register();
                        }
                        defaultLookAndFeel.LookAndFeel.SetSkinStyle(skin);
                        defaultLookAndFeel.LookAndFeel.UseWindowsXPTheme = false;
                    }
                }
            } catch (Exception ex) {
                Log.Error("Can't set Skin", ex);
            }
        }


        /// <summary>
        /// Static brushes, each built once from a GrafIcons bitmap and shared by all callers. The
        /// Get…Brush methods map a value or state to a marker brush, and null means no marker.
        /// </summary>
        public static class Brushes {

            public static System.Drawing.Brush overflow = CreateBrush(GrafIcons.Overflow);
            public static System.Drawing.Brush underflow = CreateBrush(GrafIcons.Underflow);
            public static System.Drawing.Brush underoverflow = CreateBrush(GrafIcons.UnderOverflow);
            public static System.Drawing.Brush flag = CreateBrush(GrafIcons.Flag);
            public static System.Drawing.Brush comErr = CreateBrush(GrafIcons.COMError);
            public static System.Drawing.Brush crcErr = CreateBrush(GrafIcons.CRC);
            public static System.Drawing.Brush dataErr = CreateBrush(GrafIcons.DataError);
            public static System.Drawing.Brush emptyErr = CreateBrush(GrafIcons.EmptyError);
            public static System.Drawing.Brush lenErr = CreateBrush(GrafIcons.LenError);
            public static System.Drawing.Brush nullErr = CreateBrush(GrafIcons.NULLError);
            public static System.Drawing.Brush timeoverErr = CreateBrush(GrafIcons.TimeOver);
            public static System.Drawing.Brush timeunderErr = CreateBrush(GrafIcons.TimeUnder);
            public static System.Drawing.Brush ip = CreateBrush(GrafIcons.IP);
            public static System.Drawing.Brush info = CreateBrush(GrafIcons.Info);

            /// <summary>
            /// The low 32 bits mark underflow and the high 32 bits mark overflow. For example,
            /// 0x0000000100000002 has both halves set and gives underoverflow, 0x5 gives underflow,
            /// 0x100000000 gives overflow, and 0 gives null.
            /// </summary>
            public static System.Drawing.Brush GetFlowBrush(ulong val) {
                if ((val & 0x00000000ffffffff) != 0) {
                    if ((val & 0xffffffff00000000) != 0) {
                        return underoverflow;
                    } else {
                        return underflow;
                    }
                } else {
                    if ((val & 0xffffffff00000000) != 0) {
                        return overflow;
                    } else {
                        return null;
                    }
                }
            }


            /// <summary>
            /// Ignores its argument and always returns the flag brush. GetFlagBrushStr, GetIPBrush
            /// and GetStringBrush below likewise return one fixed brush each.
            /// </summary>
            public static System.Drawing.Brush GetFlagBrush(uint val) {
                return flag;
            }

            public static System.Drawing.Brush GetFlagBrushStr(string val) {
                return flag;
            }

            public static System.Drawing.Brush GetIPBrush(uint val) {
                return ip;
            }

            public static System.Drawing.Brush GetStringBrush(string str) {
                return info;
            }

            /// <summary>
            /// Only Reason.OK means no marker. A null state or an unlisted reason gets the
            /// nullErr brush.
            /// </summary>
            public static System.Drawing.Brush GetDownErrorBrush(ENVIS.Model.DState state) {
                if (state != null) {
                    switch (state.reason) {
                        case Reason.OK:
                            return null;
                        case Reason.COM_ERR:
                            return comErr;
                        case Reason.BAD_BA_NULL:
                            return nullErr;
                        case Reason.BAD_BA_DATA:
                            return dataErr;
                        case Reason.BAD_BA_EMPTY:
                            return emptyErr;
                        case Reason.BAD_BA_Time:
                            return timeunderErr;
                        case Reason.BAD_BA_Time2:
                            return timeoverErr;
                        case Reason.BAD_BA_Len:
                            return lenErr;
                        case Reason.BAD_BA_SUM:
                            return crcErr;
                        default: return nullErr;
                    }
                }
                return nullErr;
            }

            /// <summary>
            /// WrapMode.Clamp draws the bitmap once instead of tiling it. The translation, appended
            /// after any existing transform, moves the image origin 6 pixels left and 6 pixels up
            /// of the point where painting starts.
            /// </summary>
            public static System.Drawing.Brush CreateBrush(System.Drawing.Bitmap bmp) {
                TextureBrush tb = new TextureBrush(bmp, WrapMode.Clamp);

                tb.TranslateTransform(-6.0f, -6.0f, System.Drawing.Drawing2D.MatrixOrder.Append);

                return tb;
            }
        }

    }

    /// <summary>
    /// Builds tab-separated text from tree-list nodes, one line per node, for pasting into
    /// spreadsheets or editors.
    /// </summary>
    public class TreeListSelectionHelper {
        public static string Delimiter = "\t";
        public static string LineDelimiter = "\r\n";

        /// <summary>
        /// Joins each column's display text in the given order, putting Delimiter after each one,
        /// then trims the final delimiter. For example, with columns showing "A" and "B" the text
        /// "A\tB\t" becomes "A\tB". A null node or an empty column array gives an empty string.
        /// </summary>
        public static string GetNodeText(DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Columns.TreeListColumn[] columns) {
            string s = string.Empty;

            if (node == null) {
                return s;
            }

            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn colum in columns)
                s += (node.GetDisplayText(colum)) + Delimiter;

            if (s.EndsWith(Delimiter))
                s = s.Remove(s.Length - Delimiter.Length, Delimiter.Length);

            return s;
        }


        /// <summary>
        /// Uses the tree's visible columns in their current VisibleColumns order, copied into an
        /// array so the overload above can be reused.
        /// </summary>
        public static string GetNodeText(DevExpress.XtraTreeList.Nodes.TreeListNode node) {
            if (node == null)
                return string.Empty;


            DevExpress.XtraTreeList.TreeList tree = node.TreeList;
            DevExpress.XtraTreeList.Columns.TreeListColumn[] columns = new DevExpress.XtraTreeList.Columns.TreeListColumn[tree.VisibleColumns.Count];
            for (int i = 0; i < tree.VisibleColumns.Count; i++)
                columns[i] = tree.VisibleColumns[i];

            return GetNodeText(node, columns);
        }

        /// <summary>
        /// Copies only when something is selected. The first line holds the visible column
        /// captions, followed by one line per selected node. The final line break is trimmed, so
        /// two selected rows under columns X and Y give "X\tY\r\n&lt;row1&gt;\r\n&lt;row2&gt;".
        /// </summary>
        public static void CopySelectedToClipboard(DevExpress.XtraTreeList.TreeList tree) {
            if (tree == null || tree.Selection.Count == 0)
                return;

            string s = string.Empty;
            DevExpress.XtraTreeList.Columns.TreeListColumn[] columns = new DevExpress.XtraTreeList.Columns.TreeListColumn[tree.VisibleColumns.Count];
            for (int i = 0; i < tree.VisibleColumns.Count; i++)
                columns[i] = tree.VisibleColumns[i];

            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn colum in columns)
                s += colum.Caption + Delimiter;
                            
							
            // The line break after the caption row is added only when at least one caption was
            // written. With no visible columns, the header part stays empty.
            if (s.EndsWith(Delimiter)){
                s = s.Remove(s.Length - Delimiter.Length, Delimiter.Length);
				s+= LineDelimiter;
			}

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tree.Selection)
                s += GetNodeText(node,columns) + LineDelimiter;

            if (s.EndsWith(LineDelimiter))
                s = s.Remove(s.Length - LineDelimiter.Length, LineDelimiter.Length);

            // Puts the text on the clipboard as a plain string object.
            System.Windows.Forms.Clipboard.SetDataObject(s);
        }
    }

    /// <summary>
    /// One event-log category: a display name, an icon and the filter criteria that select its
    /// event types.
    /// </summary>
    public class LogGroup {
        public CriteriaOperator criteria;
        public string name;
        public System.Drawing.Icon icon;

        public LogGroup(string name, CriteriaOperator criteria, System.Drawing.Icon icon) {
            this.criteria = criteria;
            this.icon = icon;
            this.name = name;
        }

        /// <summary>
        /// Maps an event type code to an index in LogGroups without evaluating the criteria. The
        /// explicit Error codes are checked before the ranges, and any code matched by none of them
        /// falls through to 2 (Warning). For example, 0x0215 matches no case and returns 2, while
        /// 0x0350 returns 0 from the 0x300–0x3ff range.
        /// </summary>
        public static int GetGroupByType(ushort t) {
            switch (t) {
                case 0x02:
                case 0x07:
                case 0x0d:
                case 0x22:
                case 0x020b:
                case 0x020c:
                case 0x020d:
                case 0x020e:
                case 0x020f:
                case 0x0210:
                case 0x0212:
                case 0x0217:
                case 0x0218:
                    return 0;//Error
                default: break;
            }
            // The ranges are inclusive and are tested in this order. They do not overlap, so the
            // order does not change the result.
            if ((t >= 0x300) && (t <= 0x03ff)) return 0; //Error

            if ((t >= 0x01f8) && (t <= 0x020a))
                return 1; //Archive error
            if ((t == 5) || (t == 6) || (t == 0x42) || (t == 0x0211))
                return 3; // IOChange
            if ((t >= 0x100) && (t <= 0x1ef))
                return 4; // configchnage 
            if ((t >= 0x60) && (t <= 0x6c))
                return 5; // Clear archive
            if ((t >= 0x6d) && (t <= 0x71))
                return 6; // Clear 
            return 2;
        }



    }

    /// <summary>
    /// Adds, removes and runs plugin entries in WinForms context menus, using the plugin's menu and
    /// type-support attributes.
    /// </summary>
    public static class PluginsFunctions {
        static readonly ILog log = LogManager.GetLogger(typeof(PluginsFunctions));
        /// <summary>
        /// Removes top-level items whose Tag is a PluginInfo, or an object array whose first
        /// element is one. This matches the Tag that AddPluginMenuItem sets. Nested submenus are
        /// not scanned.
        /// </summary>
        public static void RemoveAllPluginMenu(ContextMenuStrip menu) {
            object o;
            for (int i = 0; i < menu.Items.Count; i++) {
                o = menu.Items[i].Tag;
                if (o is PluginInfo || (o is object[] && ((object[])o).Length > 0 && ((object[])o)[0] is PluginInfo)) {
                    menu.Items.RemoveAt(i);
                    // Steps the index back after RemoveAt, because the next item has shifted into
                    // position i and must still be checked.
                    i--;
                }
            }
        }

        /// <summary>
        /// Wraps a single archive in a list. A null archive is passed as a null list, which marks
        /// every plugin as eligible. The cast picks the list overload.
        /// </summary>
        public static bool AddPluginMenuItem<T>(ToolStripItemCollection items, EventHandler click, List<SmpMeasNameDB> records, ArchDescriptionDB arch) {
            if (arch == null) {
                return AddPluginMenuItem<T>(items, click, records, (List<ArchDescriptionDB>)null);
            } else {
                List<ArchDescriptionDB> list = new List<ArchDescriptionDB>();
                list.Add(arch);
                return AddPluginMenuItem<T>(items, click, records, list);
            }
        }

        /// <summary>
        /// For each plugin of type T, decides whether it is eligible and, if so, adds a menu item
        /// at its localized menu location. Returns true when at least one item was added. An
        /// exception is logged and ends the loop, keeping the result reached so far.
        /// </summary>
        public static bool AddPluginMenuItem<T>(ToolStripItemCollection items, EventHandler click, List<SmpMeasNameDB> records, List<ArchDescriptionDB> archD) {
            bool ret = false;
            try {
                PluginMenuAttribute pma = null;
                List<PluginInfo> pi;
                List<PluginTypeSupportAttribute> ptsa = null;
                pi = PluginCollection.GetPlugins<T>();
                bool good;
                if (pi == null) return false;
                foreach (PluginInfo pinf in pi) {
                    good = false;
                    ptsa = pinf.GetAtributes<PluginTypeSupportAttribute>();
                    // A plugin with no type-support attributes, or a call with no archive list, is
                    // always eligible. Otherwise at least one attribute must match some archive on
                    // both ArchNum and archType. The break leaves only the inner loop, so the
                    // remaining attributes are still checked, but good stays true.
                    if (ptsa != null && ptsa.Count > 0 && archD != null) {
                        foreach (PluginTypeSupportAttribute p in ptsa) {
                            foreach (ArchDescriptionDB arch in archD) {
                                if ((p.arch == arch.ArchNum) && (p.typ == arch.archType)) {
                                    good = true;
                                    break;
                                }
                            }
                        }
                    } else {
                        good = true;
                    }
                    if (good) {
                        pma = pinf.GetLocalizedAttribute<PluginMenuAttribute>();
                        if (pma != null) {
                            // The location is a backslash path. Every segment except the last is a
                            // submenu, found by item name or created if missing, and the last
                            // segment is the item's text. For example, "Export\CSV" finds or
                            // creates "Export" and adds "CSV" under it.
                            string[] loc = pma.Location.Split('\\');
                            int c = loc.Length - 1;
                            ToolStripItemCollection t = items;
                            ToolStripMenuItem m;
                            for (int i = 0; i < c; i++) {
                                m = t[loc[i]] as ToolStripMenuItem;
                                if (m == null) {
                                    m = new ToolStripMenuItem(loc[i]);
                                    m.Name = loc[i];
                                    t.Add(m);
                                }
                                t = m.DropDownItems;
                            }
                            // The click handler gets the plugin, records and archives from this
                            // Tag, and RemoveAllPluginMenu relies on the PluginInfo being first in
                            // it.
                            t.Add(loc[c], null, click).Tag = new object[] { pinf, records, archD };
                            ret = true;
                        }
                    }
                }
            } catch (Exception ex) {
                log.Error(ex.Message, ex);
            }

            return ret;
        }

        /// <summary>
        /// Does nothing unless the control's Tag is a PluginInfo. Otherwise it shows a non-modal
        /// progress form owned by the control and centered on its parent, using the control text as
        /// the title. The completion handler is attached before RunWorkerAsync starts the work with
        /// WI as its argument, so it cannot miss the completed event.
        /// </summary>
        public static void PluginMenuWork(Control c, DoWorkEventHandler dowork, RunWorkerCompletedEventHandler completed, object WI) {
            if (c == null) return;
            if (!(c.Tag is PluginInfo)) return;
            FormProgress pf = new FormProgress(c.Text, dowork);
            pf.StartPosition = FormStartPosition.CenterParent;
            pf.TopMost = false;
            pf.Show(c);
            pf.bw.RunWorkerCompleted += completed;
            pf.bw.RunWorkerAsync(WI);
        }
    }

}
