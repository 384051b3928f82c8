// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.Preview (not served by any registry): a plain preview window, members as the project calls them.
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>Window with a PrintControl showing a printing system's pages.</summary>
    public class PrintPreviewFormEx : Form
    {
        public PrintPreviewFormEx() : this(null) { }
        public PrintPreviewFormEx(PrintingSystemBase ps)
        {
            PrintControl = new PrintControl { Dock = DockStyle.Fill };
            Controls.Add(PrintControl);
            Width = 900; Height = 700;
            PrintingSystem = ps;
        }
        public PrintControl PrintControl { get; private set; }
        public PrintingSystemBase PrintingSystem { get { return PrintControl.PrintingSystem; } set { PrintControl.PrintingSystem = value; } }
        protected override void OnShown(EventArgs e) { PrintControl.RefreshText(); base.OnShown(e); }
    }
    public class PrintPreviewRibbonFormEx : PrintPreviewFormEx
    {
        public PrintPreviewRibbonFormEx() { }
        public PrintPreviewRibbonFormEx(PrintingSystemBase ps) : base(ps) { }
    }
    public class DocumentViewer : PrintControl
    {
        public object DocumentSource { get; set; }
    }

    /// <summary>A preview toolbar button that runs one printing-system command on the preview.</summary>
    public class PrintPreviewBarItem : BarButtonItem
    {
        public PrintPreviewBarItem() { }
        public PrintPreviewBarItem(BarManager manager, string caption, PrintingSystemCommand command) : base(manager, caption) { Command = command; }
        public PrintingSystemCommand Command { get; set; }
        public string Enabled2 { get; set; }
    }

    /// <summary>The zoom box of the preview toolbar; its value is a ZoomComboBoxItem.</summary>
    public class ZoomBarEditItem : BarEditItem
    {
        public ZoomBarEditItem() { }
        public PrintingSystemCommand Command { get; set; }
    }

    /// <summary>One zoom choice: a fixed mode (page width, whole page) or a percentage.</summary>
    public class ZoomComboBoxItem
    {
        public ZoomComboBoxItem(PrintingSystemCommand command) { Command = command; }
        public ZoomComboBoxItem(float zoom) { Command = PrintingSystemCommand.Zoom; Zoom = zoom; }
        public PrintingSystemCommand Command { get; private set; }
        public float Zoom { get; private set; }
        public override string ToString() { return Command == PrintingSystemCommand.Zoom ? Math.Round(Zoom * 100) + "%" : Command.ToString(); }
    }

    /// <summary>The bars of a preview: a toolbar with the print, open, save, export and zoom items, a main menu and a status bar.</summary>
    public class PrintBarManager : BarManager
    {
        public PrintBarManager() { }
        public PrintBarManager(System.ComponentModel.IContainer container) : base(container) { }
        public PrintControl PrintControl { get; private set; }

        public void Initialize(PrintControl printControl)
        {
            PrintControl = printControl;
            BeginInit();
            Bar toolbar = new Bar(this, "Toolbar");
            MainMenu = new Bar(this, "Main Menu") { Visible = false };
            StatusBar = new Bar(this, "Status Bar") { DockStyle = BarDockStyle.Bottom };
            Add(toolbar, "bbiOpen", "Open", PrintingSystemCommand.OpenFile);
            Add(toolbar, "bbiFileOpen", "Open", PrintingSystemCommand.FileOpen);
            Add(toolbar, "bbiSave", "Save", PrintingSystemCommand.Save);
            Add(toolbar, "bbiPrint", "Print", PrintingSystemCommand.Print);
            Add(toolbar, "bbiExportPdf", "PDF", PrintingSystemCommand.ExportPdf);
            Add(toolbar, "bbiExportXlsx", "XLSX", PrintingSystemCommand.ExportXlsx);
            Add(toolbar, "bbiExportHtm", "HTML", PrintingSystemCommand.ExportHtm);
            Add(toolbar, "bbiExportTxt", "Text", PrintingSystemCommand.ExportTxt);
            ZoomBarEditItem zoom = new ZoomBarEditItem { Name = "bbiZoom", Caption = "Zoom", Command = PrintingSystemCommand.Zoom };
            Items.Add(zoom);
            toolbar.ItemLinks.Add(zoom);
            zoom.EditValue = new ZoomComboBoxItem(PrintingSystemCommand.ZoomToPageWidth);
            EndInit();
        }

        void Add(Bar bar, string name, string caption, PrintingSystemCommand command)
        {
            PrintPreviewBarItem item = new PrintPreviewBarItem(this, caption, command) { Name = name };
            item.ItemClick += (s, e) => { PrintPreviewBarItem i = (PrintPreviewBarItem)e.Item; if (i.Command != PrintingSystemCommand.None) PrintControl?.ExecCommand(i.Command); };
            bar.ItemLinks.Add(item);
        }
    }
}
