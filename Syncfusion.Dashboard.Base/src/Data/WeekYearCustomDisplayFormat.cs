/*
 * Format choices for WeekYearDisplayFormats: Default (0, the unset value) or Custom.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum WeekYearCustomDisplayFormat
    {
        Default,
        Custom,
    }
}
