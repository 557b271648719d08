/*
 * Lists the chart kinds a widget can use, each pinned to an explicit integer from 0 (Area) to 29
 * (BoxAndWhisker).
 */
namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    enum ChartCategory
    {
        Area = 0,
        Line=1,
        Spline=2,
        Column=3,
        Scatter=4,
        Bubble=5,
        SplineArea=6,
        StepArea=7,
        StepLine=8,
        Pie=9,
        Hilo=10,
        HiloOpenClose=11,
        Candle=12,
        Bar=13,
        StackedArea=14,
        StackedArea100=15,
        RangeColumn=16,
        StackedColumn=17,
        StackedColumn100=18,
        StackedBar=19,
        StackedBar100=20,
        Pyramid=21,
        Funnel=22,
        Doughnut=23,
        Polar=24,
        Radar=25,
        RangeArea= 26,
        Waterfall=27,
        ComboChart=28,
        /// <summary>
        /// Every member has an explicit value, so reordering lines keeps each number; a new member
        /// needs an unused number such as 30.
        /// </summary>
        BoxAndWhisker=29
    }
}
