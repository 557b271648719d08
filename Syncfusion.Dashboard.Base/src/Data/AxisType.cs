/*
 * Axis kinds; None is member 0, so an unset AxisType reads as None.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum AxisType
    {
        None,
        Column,
        SecondaryColumn,
        Row,
        Calculation,
        FilterElement,
        Minimum,
        Maximum,
        Custom,
        Bubble,
        AdditionalColumn,
        SparklineColumn,
        Start,
        End,
        Size
    }
}
