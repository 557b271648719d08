/*
 * File kinds: Excel workbook, JSON, plain text or CSV.
 */
namespace Syncfusion.Dashboard.Core.Helpers
{
    public enum FileType
    {
        Excel,

        Json,

        Text,

        Csv
    }
}
