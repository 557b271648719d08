/*
 * Measure filter conditions numbered 0 to 8; Equals is the default value 0, Between is 6 and Top
 * is 8.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum MeasureFilterCondition
    {
        Equals,
        DoesNotEquals,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo,
        Between,
        NotBetween,
        Top
    }
}
