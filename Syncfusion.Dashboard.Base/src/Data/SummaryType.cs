/*
 * Summary kinds; None is 0 and NotAssigned is 11, so an unset value reads None, not NotAssigned.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum SummaryType
    {
        None,
        Sum,
        Average,
        Maximum,
        Minimum,
        StandardDeviation,
        Variance,
        Count,
        DistinctCount,
        WeightedAverage,
        Custom,
        NotAssigned,
        CountNonBlank,
        CountNonNull,
        CountNoOp,
        Day,
        DistinctCountNonNull,
        Geomean,
        Median,
        Mode
    }
}
