// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.Control (not served by any registry): a plain document viewer, members as the project calls them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    /// <summary>Shows the pages of its printing system as plain text, a page after another.</summary>
    public class PrintControl : UserControl
    {
        readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
        PrintingSystemBase ps;
        public PrintControl() { Controls.Add(text); }
        public PrintingSystemBase PrintingSystem
        {
            get { return ps; }
            set
            {
                if (ps != null) ps.DocumentChanged -= Ps_DocumentChanged;
                ps = value;
                if (ps != null) ps.DocumentChanged += Ps_DocumentChanged;
                RefreshText();
            }
        }
        void Ps_DocumentChanged(object sender, EventArgs e) { RefreshText(); DocumentChanged?.Invoke(this, e); }
        public event EventHandler DocumentChanged;
        public bool ShowPageMargins { get; set; }
        public float PageBorderWidth { get; set; }
        public DevExpress.DocumentView.PageBorderVisibility PageBorderVisibility { get; set; }
        public float Zoom { get; set; }
        public int SelectedPageIndex { get; set; }

        /// <summary>Shows the current pages (called after the document is built).</summary>
        public void RefreshText()
        {
            text.Text = ps == null ? "" : PlainExport.ToText(ps.Pages, "\t").Replace("\f\n", new string('-', 60) + "\n").Replace("\n", Environment.NewLine);
        }
        public void ExecCommand(PrintingSystemCommand command) { if (ps != null) ps.ExecCommand(command); }
        public void ExecCommand(PrintingSystemCommand command, object[] args) { if (ps != null) ps.ExecCommand(command, args); }
        public void ShowBrick(Brick brick, Page page)
        {
            if (brick == null || string.IsNullOrEmpty(brick.Text)) return;
            int i = text.Text.IndexOf(brick.Text, StringComparison.Ordinal);
            if (i >= 0) { text.SelectionStart = i; text.SelectionLength = brick.Text.Length; text.ScrollToCaret(); }
        }
        public void SetDocumentMapVisibility(bool visible) { }
        public void SetFocus() { text.Focus(); }
    }
}
