/*
 * Two data formats, JSON and CSV, with JSON as the zero value.
 */
namespace Syncfusion.Dashboard.Core.Helpers
{
    public enum DataFormat
    {
        Json,

        Csv
    }
}
