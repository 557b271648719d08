/*
 * Eight period qualifiers for relative dates, from Previous to ToDate.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum RelativeDatePeriod
    {
        Previous,
        Current,
        Next,
        Last,
        Past,
        NextN,
        Upcoming,
        ToDate
    }
}
