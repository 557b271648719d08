using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{   
    /// <summary>
    /// Minimum and maximum bounds for a gauge scale, with flags for custom and column-bound ends.
    /// Nothing here keeps Minimum at or below Maximum, and no flag clears or sets a value.
    /// </summary>
    public class GaugeCustomRange
    {
        public bool IsCustomMax { get; set; }

        public bool IsCustomMin { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        /// <summary>
        /// IsColumnBind and the two per-end binding flags are independent; setting one never
        /// changes another.
        /// </summary>
        public bool IsColumnBind { get; set; }

        public bool IsMinimumColumnBinding { get; set; }

        public bool IsMaximumColumnBinding { get; set; }
    }
    /// <summary>
    /// Gauge widget. Properties is null until assigned.
    /// </summary>
    public class GaugeItem : DashboardItem
    {
        #region public Properties

        public GaugeItemSettings Properties { get; set; }

        #endregion

    }

    /// <summary>
    /// Represents the gauge Properties
    /// </summary>
    public class GaugeItemSettings : GaugeCustomRange
    {
        /// <summary>
        /// The settings inherit one set of range bounds from GaugeCustomRange and also carry a
        /// separate CustomRange object; the two are stored apart and are not kept in step here.
        /// This list is get-only and readonly, so its instance is never replaced: XmlSerializer
        /// fills it by calling Add, and callers must clear it rather than assign a new one.
        /// </summary>
        private readonly List<SelectedFilterValue> selectedFilterValues = new List<SelectedFilterValue>();
        /// <summary>
        /// Gets the selected filter values
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterValues
        {
            get
            {
                return this.selectedFilterValues;
            }
        }
        /// <summary>
        /// Gets or sets the currency format of the dimensions
        /// </summary>
        public string CurrencyFormat { get; set; }

        /// <summary>
        /// Gets or sets the header text
        /// </summary>
        public string CustomHeaderText { get; set; }
        
        /// <summary>
        /// Gets or sets the custom label text
        /// </summary>
        public string CustomLabelText { get; set; }

        /// <summary>
        /// Gets or sets the custom range on gauge for user
        /// </summary>
        public GaugeCustomRange CustomRange { get; set; }

        /// <summary>
        /// Gets or sets the frame type on gauge
        /// </summary>
        public string FrameType { get; set; }

        /// <summary>
        /// Gets or sets whether the gauge has linear gauge goal on it
        /// </summary>
        public bool HasGoalValue { get; set; }

        /// <summary>
        /// Gets or sets whether the gauge has a series field
        /// </summary>
        public bool HasSeriesField { get; set; }

        /// <summary>
        /// Gets or sets the label format for the series
        /// </summary>
        public string LabelFormat { get; set; }

        /// <summary>
        /// Gets or sets the label position
        /// </summary>
        public string LabelPosition { get; set; }

        /// <summary>
        /// Gets or sets the gauge type for multiple gauges
        /// </summary>
        public string MultipleGaugeDesign { get; set; }

        /// <summary>
        /// Gets or sets the count of multiple gauges
        /// </summary>
        public int MultipleGaugeDesignCount { get; set; }

        /// <summary>
        /// Gets or sets the range stops (for circular gauges only)
        /// </summary>
        public RangeStopsSettings PercentageRangeStops { get; set; }

        /// <summary>
        /// Gets or sets the range color
        /// </summary>
        public string RangeColor { get; set; }
        
        /// <summary>
        /// Gets or sets the range stops
        /// </summary>
        public RangeStopsSettings RangeStops { get; set; }

        /// <summary>
        /// Unlike SelectedFilterValues, this list can be replaced, even with null. Object and list
        /// settings without an initializer, such as RangeCollection, RangeStops,
        /// PercentageRangeStops and CustomRange, stay null until assigned.
        /// </summary>
        private List<SelectedRowValue> selectedValues = new List<SelectedRowValue>();
                
        /// <summary>
        /// Gets or sets the selected rows
        /// </summary>
        public List<SelectedRowValue> SelectedValues
        {
            get { return this.selectedValues; }
            set
            {
                this.selectedValues = value;
            }
        }

        /// <summary>
        /// Gets or sets a value if the custom label and text should be visible for the user
        /// </summary>
        public bool ShowCustomLabel { get; set; }

        /// <summary>
        /// Gets or sets a value if the header text should be visible for the user
        /// </summary>
        public bool ShowHeaderText { get; set; }

        /// <summary>
        /// Gets or sets a value if the value label and text should be visible for the user
        /// </summary>
        public bool ShowValueLabel { get; set; }

        public string ValueDirection { get; set; }
      
        /// <summary>
        /// Gets or sets value whether user defined range should be enabled on gauge
        /// </summary>
        public bool EnableCustomRange { get; set; }

        /// <summary>
        /// Gets or sets value whether animation to be enabled on gauge
        /// </summary>
        public bool EnableAnimation { get; set; }

        /// <summary>
        /// Gets or sets value whether range to be enabled on gauge
        /// </summary>
        public bool ShowRange { get; set; }

        /// <summary>
        /// Gets or sets value whether ticks to be enabled on gauge
        /// </summary>
        public bool ShowTicks { get; set; }

        /// <summary>
        /// Gets or sets type of gauge
        /// </summary>
        public string GaugeType { get; set; }

        /// <summary>
        /// Gets or sets the target (second) pointer of the gauge
        /// </summary>
        public string TargetPointer { get; set; }

        /// <summary>
        /// Gets or sets the value(first) pointer of the gauge
        /// </summary>
        public string ValuePointer { get; set; }

        /// <summary>
        /// Gets or sets the width of the range
        /// </summary>
        public string RangeWidth { get; set; }

        /// <summary>
        /// Gets or sets the position of the scale labels of the gauge
        /// </summary>
        public string ScaleLabelPosition { get; set; }

        /// <summary>
        /// Gets or sets the position of the value and custom text labels of the gauge
        /// </summary>
        public string ValueLabelPosition { get; set; }

        /// <summary>
        /// Gets or sets whether scale labels of gauge should be enabled or not
        /// </summary>
        public bool ShowScaleLabel { get; set; }

        /// <summary>
        /// Gets or sets the range collection of gauge
        /// </summary>
        public List<GaugeRangeSettings> RangeCollection { get; set; }

        /// <summary>
        /// Gets or sets the value of height for ticks
        /// </summary>
        public double TicksHeight { get; set; }

        /// <summary>
        /// Gets or sets the value of width for scale
        /// </summary>
        public double ScaleWidth { get; set; }

        /// <summary>
        /// Gets or sets the value of width for ticks
        /// </summary>
        public double TicksWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of value(First) needle pointer
        /// </summary>
        public double NeedlePointerHeight { get; set; }

        /// <summary>
        /// Gets or sets the color of value(First) needle pointer
        /// </summary>
        public string NeedlePointerColor { get; set; }

        /// <summary>
        /// Gets or sets the labels type of gauge(Linear)
        /// </summary>
        public string LabelType { get; set; }

        /// <summary>
        /// Gets or sets the ticks position of gauge
        /// </summary>
        public string TicksPosition { get; set; }

        /// <summary>
        /// Gets or sets the target color of gauge
        /// </summary>
        public string TargetPointerColor { get; set; }
    }
     
    /// <summary>
    /// Represents a model class for range values
    /// </summary>
    public class GaugeRangeSettings
    {
        /// <summary>
        /// Gets or sets the start of the range
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        /// Gets or sets the end of the range
        /// </summary>
        public double End { get; set; }

        /// <summary>
        /// Gets or sets the color range
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the name of the range
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the label of the range
        /// </summary>
        public string Label { get; set; }
    }
}
