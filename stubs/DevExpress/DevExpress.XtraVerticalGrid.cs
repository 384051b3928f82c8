// Stand-in for the DevExpress namespace DevExpress.XtraVerticalGrid (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsBehavior { public bool Editable { get; set; } = true; public bool ResizeRowHeaders { get; set; } = true; public bool UseEnterAsTab { get; set; } }
    public class VGridOptionsView { public bool ShowRootCategories { get; set; } = true; public bool ShowButtons { get; set; } = true; public Utils.DefaultBoolean AllowReadOnlyRowAppearance { get; set; } }

    /// <summary>Shows and edits an object's properties: a WinForms PropertyGrid.</summary>
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public PropertyGridControl() { ToolbarVisible = false; HelpVisible = false; }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public List<Rows.BaseRow> Rows { get; } = new List<Rows.BaseRow>();
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get; set; }
        public bool AutoGenerateRows { get; set; } = true;
        public object DefaultEditors { get; set; }
        public object MenuManager { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public new object SelectedObject { get { return base.SelectedObject; } set { base.SelectedObject = value; } }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public void RetrieveFields() { Refresh(); }
        public void UpdateRows() { Refresh(); }
        public void ExpandAllRows() { ExpandAllGridItems(); }
        /// <summary>
        /// Does nothing in this stub. In DevExpress it closes the active editor and posts its
        /// value.
        /// </summary>
        public void CloseEditor() { }
        public void PostEditor() { }
        /// <summary>
        /// With Editable off, the stub still lets a value change and only withholds this event,
        /// whereas DevExpress blocks the edit itself.
        /// </summary>
        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e) { if (OptionsBehavior.Editable) base.OnPropertyValueChanged(e); }
    }
}
