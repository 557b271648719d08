/*
 * Calendar units for relative dates, from Year down to Hour.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum RelativeDateRange
    {
        Year,
        Quarter,
        Month,
        Week,
        Day,
        Hour
    }
}
