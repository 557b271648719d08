/*
 * Conditions for dimension-based grid formatting; None is 9, so the default value 0 is Equals, not
 * None.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    public enum DimensionConditionType
    {
        Equals,
        NotEquals,
        Contains,
        NotContains,
        StartsWith,
        EndsWith,
        Earliest,
        First,
        Last,
        None,
        Recent,
        Text
    }
}
