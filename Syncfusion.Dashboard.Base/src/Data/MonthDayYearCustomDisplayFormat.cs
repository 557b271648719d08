/*
 * Has only Default (0); MonthDayYearDisplayFormats has no other named choice.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum MonthDayYearCustomDisplayFormat
    {
        Default,
    }
}
