/*
 * Extension helpers append one cell to an export row, setting its value and optionally its
 * formatting, and dispose the cell before returning so the next cell can follow.
 */
using DevExpress.Export.Xl;

namespace ENVIS.Business
{
    public static class ExportExtensions
    {
        public static void AddCell(this IXlRow row, XlVariantValue value)
        {
            using (var cell = row.CreateCell())
                cell.Value = value;
        }

        public static void AddCell(this IXlRow row, XlVariantValue value, XlCellFormatting formatting)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = value;
                cell.Formatting = formatting;
            }
        }
    }
}
