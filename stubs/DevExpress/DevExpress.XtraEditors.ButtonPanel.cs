// Stand-in for the DevExpress namespace DevExpress.XtraEditors.ButtonPanel (not served by any registry): members as the project calls them.
namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton
    {
        string Caption { get; set; }
        bool Checked { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        object Tag { get; set; }
        IButtonProperties Properties { get; }
    }

    public interface IButtonProperties
    {
        string Caption { get; set; }
        bool Checked { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        object Tag { get; set; }
    }
}
