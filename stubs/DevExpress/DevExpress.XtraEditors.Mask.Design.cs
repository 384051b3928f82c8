// Stand-in for the DevExpress namespace DevExpress.XtraEditors.Mask.Design (not served by any registry): members as the project calls them.
namespace DevExpress.XtraEditors.Mask.Design
{
    /// <summary>Mask settings of an editor, kept as set.</summary>
    public class MaskSettings
    {
        public string MaskExpression { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public void Set(string name, object value) { }
    }
}
