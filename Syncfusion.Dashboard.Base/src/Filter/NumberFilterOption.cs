/*
 * Numeric comparison choices; Equals is 0, so an unset option reads as Equals.
 */
namespace Syncfusion.Dashboard.Base.Filter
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
        IsNotBetween,
        Top
    }
}
