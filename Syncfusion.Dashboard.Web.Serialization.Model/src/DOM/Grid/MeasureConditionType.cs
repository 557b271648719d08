/*
 * Measure conditions for grid formatting; the default value 0 is Equals, while None is 12, between
 * Min and Sum, and Between is 6.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    public enum MeasureConditionType
    {
        Equals,
        LessThan,
        LessThanOrEqual,
        GreaterThanOrEqual,
        GreaterThan,
        NotEquals,
        Between,
        Average,
        Count,
        DistinctCount,
        Max,
        Min,
        None,
        Sum,
        Value
    }
}
