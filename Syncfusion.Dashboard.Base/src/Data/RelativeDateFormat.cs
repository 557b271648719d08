/*
 * Relative-date units and fixed offsets such as LastDay; None is 0, the unset value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum RelativeDateFormat
    {
        None,
        Year,
        Quarter,
        Month,
        Week,
        Day,
        Hour,
        LastDay,
        LastMonth,
        LastYear,
        NextDay,
        NextMonth,
        NextYear
    }
}
