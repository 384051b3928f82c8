// Stand-in for the DevExpress namespace DevExpress.XtraVerticalGrid.Rows (not served by any registry): members as the project calls them.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public RowProperties Properties { get; } = new RowProperties();
    }
    public class RowProperties { public string Caption { get; set; } public string FieldName { get; set; } public bool ReadOnly { get; set; } }
    public class EditorRow : BaseRow { }
    public class CategoryRow : BaseRow { }
}
