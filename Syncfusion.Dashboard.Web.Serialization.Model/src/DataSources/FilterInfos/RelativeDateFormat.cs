/*
 * Relative date units numbered 0 to 11; Year is the default value 0 and LastDay is 6, the first of
 * the Last and Next members.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum RelativeDateFormat
    {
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
