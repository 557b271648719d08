/*
 * Time units ordered from Second up to Year.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum TimeUnit
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
