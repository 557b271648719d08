/*
 * Format choices for MonthYearDisplayFormats: Default (0, the unset value) or Custom.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum MonthYearCustomDisplayFormat
    {
        Default,
        Custom,
    }
}
