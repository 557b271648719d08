/*
 * Item kinds; None is 0, so an unset value reads None. DrilldownChart and DrillDownChart are
 * separate members with separate values, so a test against one never matches the other. Members
 * are numbered by position, so inserting one shifts every later value.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ItemType
    {
        None,
        Grid,
        Chart,
        LinearGauge,
        BubbleMap,
        ChoroplethMap,
        Gauge,
        Label,
        HeatMap,
        RangeNavigator,
        Image,
        TreeMap,
        BulletGraph,
        DrilldownChart ,
        FilterComboBox,
        Card,
        RangeSlider,
        ResetButton,
        EjBulletGraph,
        EjLinearGauge,
        TagCloud,
        DatePicker,
        CheckBox,
        ListBox,
        PivotGrid,
        ComparisonChart,
        ProportionChart,
        FilterItem,
        CustomWidget,
        RichTextEditor,
        DrillDownChart,
        Area,
        BoxWhiskerChart,
        CircularGauge,
        Column,
        ColumnChart,
        Pyramid,
        RangeChart,
        RangeColumn,
        ScatterChart,
        TimeLineSlider
    }
}
