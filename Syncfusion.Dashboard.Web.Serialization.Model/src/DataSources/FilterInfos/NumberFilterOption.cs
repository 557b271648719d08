/*
 * Numeric filter options numbered 0 to 7; Equals is the default value 0, IsBetween is 6 and
 * IsNotBetween 7.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum NumberFilterOption
    {
        Equals,
        NotEquals,
        LessThan,
        GreaterThan,
        LessThanOrEquals,
        GreaterThanOrEquals,
        IsBetween,
        IsNotBetween
    }
}
