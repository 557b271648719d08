/*
 * Comparison names come first, then summary names in alphabetical order from Average to Sum.
 * Equals is 0, so an unset value reads Equals, not None, which is 19.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ConditionalSummaryType
    {
        Equals,
        LessThan,
        LessThanOrEqual,
        GreaterThanOrEqual,
        GreaterThan,
        NotEquals,
        Between,
        Contains,
        NotContains,
        StartsWith,
        EndsWith,
        Average,
        Count,
        DistinctCount,
        Earliest,
        First,
        Last,
        Max,
        Min,
        None,
        Recent,
        Sum
    }
}
