/*
 * Axis element kinds; unlike Data.AxisType it has no None member, so Column is 0.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum AxisElementType
    {
        Column,
        Row,
        Calculation,
        Filter,
        SecondaryColumn,
        Minimum,
        Maximum,
        Custom,
        Bubble,
        AdditionalColumn,
        SparklineColumn
    }
}
