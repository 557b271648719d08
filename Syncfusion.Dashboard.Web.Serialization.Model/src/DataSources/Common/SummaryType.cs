/*
 * Summary functions numbered 0 to 14; NONE is the default value 0, and COUNTD (6) and
 * DistinctCount (10) are separate members.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum SummaryType
    {
        NONE,
        SUM,
        AVG,
        COUNT,
        MIN,
        MAX,
        COUNTD,
        STDEV,
        STDEVP,
        VAR,
        DistinctCount,
        CUSTOM,
        CountNonBlank,
        Text,
        TextCount
    }
}
