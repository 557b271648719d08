/*
 * Trend line styles; Solid is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum TrendLineStyleType
    {
        Solid,
        Dot,
        Dash,
        DotDash,
        LongDash,
        LongDashDotDot
    }
}
