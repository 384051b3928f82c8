using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Describes a universal configuration as a tree of editable nodes for ConfigControlInternal:
    /// one top node per config group and one node per value, styled by the value's type. The
    /// nodes read and write a copy of the configuration (uni); ConfigControlInternal copies it
    /// back to the caller's configuration.
    /// </summary>
    public class UniversalConfigsManager
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UniversalConfigsManager));

        public enum NodeStyle
        {
            None,
            Label,
            ComboBox,
            ComboboxImage,
            NumericUpDown,
            CheckBox,
            Text,
            Button,
            ButtonAsk
        }

        /// <summary>What a combo box stores: the item's index, its text, or the index of a named item.</summary>
        public enum NodeValue
        {
            Index,
            Name,
            NameIndex
        }

        /// <summary>Requests a node makes of its editor through ActionNodeEvent.</summary>
        public enum ActionNodeType
        {
            Acces,
            Visibility,
            ChangeIndex,
            AutomaticRead,
            Dialog,
            GetValue,
            SetValue,
            ChangeStringData
        }

        public delegate void ActionNodeHandler(Node n, ActionNodeType at, object val);

        /// <summary>Raised when a node asks its editor to change (enable, show, ask the user...).</summary>
        public event ActionNodeHandler ActionNodeEvent;

        /// <summary>Data passed with Dialog and GetValue requests, and the answer filled in by the editor.</summary>
        public class DataShare
        {
            public enum MesageType
            {
                OK,
                Yes_No
            }

            public string text;
            public string caption;
            public MesageType mt = MesageType.OK;
            public bool exclamation;
            public bool result;
            public float resultFloat;
            public int resultInt;
            public string resultString;
        }

        /// <summary>The values of every node as last read from uni.</summary>
        public class DataValues
        {
            readonly UniversalConfigsManager m;

            public DataValues(UniversalConfigsManager m)
            {
                this.m = m;
            }

            /// <summary>Re-reads every node's value from the configuration.</summary>
            public void ReadValues()
            {
                foreach (Node n in m.list)
                    n.ReadValue();
            }
        }

        public class Node
        {
            public UniversalConfigsManager manager;
            public int ic = -1;
            public string name = "";
            public string text = "";
            /// <summary>Short text at the right of the row (unit).</summary>
            public string textr = "";
            /// <summary>Caption of a check box or button.</summary>
            public string textc = "";
            public string hint;
            public NodeStyle style = NodeStyle.None;
            public NodeValue valuet = NodeValue.Index;
            public List<object> values = new List<object>();
            public bool fixedvalues = true;
            public string regex;
            public bool enabled = true;
            public bool visible = true;
            public bool expanded;
            public int imageSize = 16;
            public int width;
            public int height;
            public double increment = 1;
            public double min = double.MinValue;
            public double max = double.MaxValue;
            public bool floatValue;
            public bool labelChange;
            public bool labelAutomatic;
            /// <summary>The .NET type the value is stored as in the configuration.</summary>
            public Type SetDataIx = typeof(int);
            public object value;
            public object originalValue;
            public int originalIndex = -1;
            /// <summary>The editor control and the tree element showing this node.</summary>
            public object ac;
            public object an;
            public Node parent;
            public List<Node> list = new List<Node>();

            public Node()
            {
            }

            public Node(UniversalConfigsManager manager, int ic, string name)
            {
                this.manager = manager;
                this.ic = ic;
                this.name = name;
                this.text = name;
            }

            public T GetValue<T>()
            {
                if (value == null)
                    ReadValue();
                object v = value;
                if (typeof(T) == typeof(object))
                    return (T)v;
                if (typeof(T) == typeof(string))
                    return (T)(object)ToText(v);
                return (T)Convert.ChangeType(v, typeof(T));
            }

            /// <summary>Writes the value into the configuration; a null value (a button) writes nothing.</summary>
            public void SetValue(object val)
            {
                if (val == null || manager == null || manager.uni == null || ic < 0 || SetDataIx == typeof(string) && style == NodeStyle.Label)
                    return;
                // The value keeps the type the configuration already stores it as.
                object old = manager.uni.GetValue<object>(ic, name, null);
                Type t = old != null && !(old is Array) ? old.GetType() : SetDataIx;
                object v = t == typeof(string) ? (object)val.ToString() : Convert.ChangeType(val, t);
                manager.uni.SetValue<object>(ic, name, v);
                value = v;
            }

            /// <summary>An edit not yet written: only the node's value changes.</summary>
            public void ChangeValue(object val)
            {
                value = val;
            }

            /// <summary>Lets the node react to its current value; nodes of a plain configuration have no rules.</summary>
            public void InvokeChange()
            {
                if (!visible && an != null && manager != null)
                    manager.RaiseAction(this, ActionNodeType.Visibility, false);
            }

            public void ReadValue()
            {
                if (manager != null && manager.uni != null && ic >= 0 && style != NodeStyle.None)
                    value = manager.uni.GetValue<object>(ic, name, null);
                foreach (Node n in list)
                    n.ReadValue();
            }

            static string ToText(object v)
            {
                if (v == null)
                    return "";
                if (v is byte[] b)
                    return QUADETOR.Types.QUADETORConvert.BytesToString(b);
                if (v is Array a)
                {
                    string s = "";
                    foreach (object o in a)
                        s += (s.Length > 0 ? " " : "") + o;
                    return s;
                }
                return v.ToString();
            }

            public override string ToString()
            {
                return text;
            }
        }

        public UniversalConfigs uni;
        public DeviceManager devM;
        public List<Node> list = new List<Node>();
        public DataValues dv;

        public UniversalConfigsManager()
        {
            dv = new DataValues(this);
        }

        internal void RaiseAction(Node n, ActionNodeType at, object val)
        {
            ActionNodeEvent?.Invoke(n, at, val);
        }

        /// <summary>
        /// Builds the tree from the configuration itself: a group node per config group and a node
        /// per value, editable when the value is a number, text or date, shown read-only otherwise.
        /// </summary>
        public void Init(UniversalConfigs uni, DeviceManager devM)
        {
            this.uni = new UniversalConfigs(uni);
            this.devM = devM;
            list.Clear();
            foreach (UniversalConfigs.InfoConfig conf in this.uni.lInfoConfig)
            {
                Node g = new Node(this, conf.idx, conf.name);
                foreach (UniversalConfigs.InfoData d in conf.lDataInfo)
                {
                    Node n = new Node(this, conf.idx, d.name);
                    if (!string.IsNullOrEmpty(d.fname))
                        n.text = d.fname;
                    n.parent = g;
                    SetStyle(n, d);
                    g.list.Add(n);
                }
                list.Add(g);
            }
            dv.ReadValues();
        }

        /// <summary>Takes a tree built by the caller; its nodes work on the caller's configuration.</summary>
        public void Init(List<Node> list)
        {
            this.list = list;
            foreach (Node n in list)
                Attach(n, null);
            dv.ReadValues();
        }

        void Attach(Node n, Node parent)
        {
            if (n.manager == null)
                n.manager = this;
            n.parent = parent;
            foreach (Node c in n.list)
                Attach(c, n);
        }

        static void SetStyle(Node n, UniversalConfigs.InfoData d)
        {
            switch (d.typ)
            {
                case UniversalConfigs.Etyp.ET_u8:
                    Number(n, typeof(byte), byte.MinValue, byte.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_s8:
                    Number(n, typeof(sbyte), sbyte.MinValue, sbyte.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_u16:
                    Number(n, typeof(ushort), ushort.MinValue, ushort.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_s16:
                    Number(n, typeof(short), short.MinValue, short.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_u32:
                    Number(n, typeof(uint), uint.MinValue, uint.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_s32:
                    Number(n, typeof(int), int.MinValue, int.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_u64:
                    Number(n, typeof(ulong), ulong.MinValue, ulong.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_s64:
                    Number(n, typeof(long), long.MinValue, long.MaxValue, d);
                    break;
                case UniversalConfigs.Etyp.ET_float:
                    Number(n, typeof(float), float.MinValue, float.MaxValue, d);
                    n.floatValue = true;
                    n.increment = 0.1;
                    break;
                case UniversalConfigs.Etyp.ET_double:
                    Number(n, typeof(double), float.MinValue, float.MaxValue, d);
                    n.floatValue = true;
                    n.increment = 0.1;
                    break;
                case UniversalConfigs.Etyp.ET_string:
                    n.style = NodeStyle.Text;
                    n.SetDataIx = typeof(string);
                    break;
                default:
                    // Arrays and dates are shown as text and not edited here.
                    n.style = NodeStyle.Label;
                    n.SetDataIx = typeof(string);
                    break;
            }
        }

        /// <summary>A spin edit bounded by the value's own limits, or by its type when the device gives none.</summary>
        static void Number(Node n, Type t, double min, double max, UniversalConfigs.InfoData d)
        {
            n.style = NodeStyle.NumericUpDown;
            n.SetDataIx = t;
            // The spin edit takes its bounds as decimal: (double)decimal.MaxValue rounds up past
            // decimal's range, so the bounds stay within ±7.9e28.
            n.min = Math.Max(d.min != null ? Convert.ToDouble(d.min) : min, -7.9e28);
            n.max = Math.Min(d.max != null ? Convert.ToDouble(d.max) : max, 7.9e28);
        }
    }
}
