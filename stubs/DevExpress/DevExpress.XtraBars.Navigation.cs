// Stand-in for the DevExpress namespace DevExpress.XtraBars.Navigation (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Group, Item }
    public enum ScrollBarMode { Default, Auto, Hidden, Touch, Fluent }
    public enum ShowFilterControl { Auto, Always, Never }
    public enum AllowMinimizeMode { Default, True, False }
    public enum HeaderElementAlignment { Left, Right }
    public enum HeaderElementType { HeaderControl, Image, Text, ContextButtons }

    public class ImageOptionsCollection
    {
        public ImageOptions ItemNormal { get; } = new ImageOptions();
        public ImageOptions ItemHovered { get; } = new ImageOptions();
        public ImageOptions ItemPressed { get; } = new ImageOptions();
        public ImageOptions ItemDisabled { get; } = new ImageOptions();
    }

    /// <summary>
    /// Context buttons are only stored here, because the layout never draws them, so Click is never
    /// raised; DevExpress shows them in the element's header and raises Click when one is pressed.
    /// </summary>
    public class AccordionContextButton
    {
        public int Width { get; set; }
        public string ToolTip { get; set; }
        public string Caption { get; set; }
        public string Hint { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public ContextItemVisibility Visibility { get; set; }
        public ImageOptionsCollection ImageOptionsCollection { get; } = new ImageOptionsCollection();
        public ImageOptions ImageOptions { get { return ImageOptionsCollection.ItemNormal; } }
        public AccordionContextButtonAlignmentOptions AlignmentOptions { get; } = new AccordionContextButtonAlignmentOptions();
        public Size Size { get; set; }
        public Guid Id { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public event EventHandler Click;
    }
    public class AccordionContextButtonAlignmentOptions { public ContextItemPanel Panel { get; set; } public ContextItemPosition Position { get; set; } }
    public class AccordionContextButtonCollection : List<AccordionContextButton> { }
    /// <summary>One part of an element's header and where it sits.</summary>
    public class HeaderElementInfo
    {
        public HeaderElementInfo(HeaderElementType elementType) { ElementType = elementType; }
        public HeaderElementType ElementType { get; private set; }
        public HeaderElementAlignment Alignment { get; set; }
    }

    /// <summary>The parts of an element's header in their order; a new template holds each part once.</summary>
    public class HeaderTemplateCollection : List<HeaderElementInfo>
    {
        public HeaderTemplateCollection() { foreach (HeaderElementType t in Enum.GetValues(typeof(HeaderElementType))) Add(new HeaderElementInfo(t)); }
        public HeaderElementInfo this[HeaderElementType elementType] { get { return Find(i => i.ElementType == elementType); } }
    }

    public class AccordionOptionsMinimizing { public DefaultBoolean AllowMinimizeMode { get; set; } }

    /// <summary>An element of an accordion: a group with child elements or an item; HeaderControl is shown under its header.</summary>
    public class AccordionControlElement : Component
    {
        string text;
        bool expanded;
        bool visible = true;
        public AccordionControlElement() { Elements = new AccordionControlElementCollection(this); }
        public AccordionControlElement(ElementStyle style) : this() { Style = style; }
        public string Text { get { return text; } set { text = value; Owner?.Rebuild(); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public ElementStyle Style { get; set; }
        public bool Expanded { get { return expanded; } set { if (expanded == value) return; expanded = value; Owner?.RaiseExpandStateChanged(this); Owner?.Rebuild(); } }
        public bool Visible { get { return visible; } set { visible = value; Owner?.Rebuild(); } }
        public bool HeaderVisible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Control HeaderControl { get; set; }
        public Control ContentContainer { get; set; }
        public AccordionContextButtonCollection ContextButtons { get; } = new AccordionContextButtonCollection();
        public HeaderTemplateCollection HeaderTemplate { get; } = new HeaderTemplateCollection();
        public AccordionControlElementCollection Elements { get; private set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
        public AccordionControlElement OwnerElement { get; internal set; }
        internal AccordionControl Owner { get { return owner ?? OwnerElement?.Owner; } set { owner = value; } }
        AccordionControl owner;
        public event EventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class AccordionControlElementCollection : CollectionBase, IEnumerable<AccordionControlElement>
    {
        readonly AccordionControlElement ownerElement;
        readonly AccordionControl owner;
        public AccordionControlElementCollection(AccordionControlElement ownerElement) { this.ownerElement = ownerElement; }
        public AccordionControlElementCollection(AccordionControl owner) { this.owner = owner; }
        public AccordionControlElement this[int index] { get { return (AccordionControlElement)List[index]; } }
        public int Add(AccordionControlElement e) { e.OwnerElement = ownerElement; if (owner != null) e.Owner = owner; int i = List.Add(e); Changed(); return i; }
        public AccordionControlElement Add() { var e = new AccordionControlElement(); Add(e); return e; }
        public void AddRange(AccordionControlElement[] es) { foreach (var e in es) { e.OwnerElement = ownerElement; if (owner != null) e.Owner = owner; List.Add(e); } Changed(); }
        public void Remove(AccordionControlElement e) { if (List.Contains(e)) List.Remove(e); Changed(); }
        public new void Clear() { List.Clear(); Changed(); }
        public bool Contains(AccordionControlElement e) { return List.Contains(e); }
        void Changed() { (owner ?? ownerElement?.Owner)?.Rebuild(); }
        public new IEnumerator<AccordionControlElement> GetEnumerator() { foreach (AccordionControlElement e in List) yield return e; }
    }

    public delegate void ExpandStateChangedEventHandler(object sender, ExpandStateChangedEventArgs e);
    public class ExpandStateChangedEventArgs : EventArgs { public ExpandStateChangedEventArgs(AccordionControlElement element) { Element = element; } public AccordionControlElement Element { get; private set; } }

    /// <summary>Elements stacked top to bottom: a header per element, its header control, and its children when expanded.</summary>
    public class AccordionControl : Panel, ISupportInitialize
    {
        int updating;
        readonly List<Control> built = new List<Control>();
        public AccordionControl() { Elements = new AccordionControlElementCollection(this); AutoScroll = true; }
        public AccordionControlElementCollection Elements { get; private set; }
        /// <summary>
        /// The scroll bar mode, filter control, minimizing and DirectX settings are only stored
        /// here; nothing in the layout reads them, unlike DevExpress, which applies each of them.
        /// </summary>
        public ScrollBarMode ScrollBarMode { get; set; }
        public ShowFilterControl ShowFilterControl { get; set; }
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        public DefaultBoolean UseDirectXPaint { get; set; }
        public bool AllowItemSelection { get; set; }
        public AccordionControlElement SelectedElement { get; set; }
        public event ExpandStateChangedEventHandler ExpandStateChanged;
        /// <summary>
        /// Raised with the clicked element as sender and empty args, unlike DevExpress, whose
        /// ElementClick passes the control and an args object naming the element.
        /// </summary>
        public event EventHandler ElementClick;
        internal void RaiseExpandStateChanged(AccordionControlElement e) { ExpandStateChanged?.Invoke(this, new ExpandStateChangedEventArgs(e)); }
        public void BeginInit() { updating++; }
        public void EndInit() { if (updating > 0) updating--; Rebuild(); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { EndInit(); }
        public void ExpandAll() { foreach (var e in Walk(Elements)) e.Expanded = true; }
        public void CollapseAll() { foreach (var e in Walk(Elements)) e.Expanded = false; }
        static IEnumerable<AccordionControlElement> Walk(AccordionControlElementCollection c) { foreach (var e in c) { yield return e; foreach (var x in Walk(e.Elements)) yield return x; } }
        internal void Rebuild()
        {
            if (updating > 0) return;
            SuspendLayout();
            // only the header buttons made here are disposed; the code's header controls are kept for the next build
            foreach (var c in built) { Controls.Remove(c); if (c.Tag == this) c.Dispose(); }
            built.Clear();
            var order = new List<Control>();
            Add(Elements, 0, order);
            // the header controls of elements not shown (in a collapsed group) are hidden
            foreach (var e in Walk(Elements)) if (e.HeaderControl != null && !order.Contains(e.HeaderControl)) e.HeaderControl.Visible = false;
            for (int i = 0; i < order.Count; i++) { if (!Controls.Contains(order[i])) Controls.Add(order[i]); order[i].BringToFront(); built.Add(order[i]); }
            ResumeLayout();
        }
        void Add(AccordionControlElementCollection elements, int level, List<Control> order)
        {
            foreach (var e in elements)
            {
                if (!e.Visible) { if (e.HeaderControl != null) e.HeaderControl.Visible = false; continue; }
                var el = e;
                if (e.HeaderVisible)
                {
                    // Each header is a flat WinForms button, with a "+ " or "- " prefix for groups
                    // and 12 pixels of indent per level; the element's images, Appearance and Hint
                    // are ignored, while DevExpress paints its own headers with them.
                    var b = new Button { Text = (e.Style == ElementStyle.Group ? (e.Expanded ? "- " : "+ ") : "") + e.Text, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, Padding = new Padding(level * 12, 0, 0, 0), Enabled = e.Enabled, Tag = this };
                    b.Click += (s, a) => { if (el.Style == ElementStyle.Group) el.Expanded = !el.Expanded; SelectedElement = el; el.RaiseClick(); ElementClick?.Invoke(el, EventArgs.Empty); };
                    order.Add(b);
                }
                if (e.HeaderControl != null) { e.HeaderControl.Dock = DockStyle.Top; e.HeaderControl.Visible = true; order.Add(e.HeaderControl); }
                if (e.Style == ElementStyle.Group && e.Expanded) Add(e.Elements, level + 1, order);
                if (e.ContentContainer != null && e.Expanded) { e.ContentContainer.Dock = DockStyle.Top; order.Add(e.ContentContainer); }
            }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Rebuild(); }
    }
}
