using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Chart kinds; StepLine/Stepline and Comparison/Comparision are separate members with separate
    /// values, and None is last, so an unset value reads Column.
    /// </summary>
    public enum ChartType
    {
        Column,
        Area,
        Bar,
        Line,
        Pie,
        RotatedSpline,
        SplineArea,
        Scatter,
        StackingArea,
        StackingArea100,
        StackingBar,
        StackingBar100,
        StackingColumn,
        StackingColumn100,
        StepLine,
        Doughnut,
        Funnel,
        Pyramid,
        Comparison,
        Stepline,
        Comparision,
        None
    }
}
