using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Core.CustomColor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the settings of Chart Item.
    ///</summary>  
    public class ChartItemSettings
    {
        #region Internal Properties

        /// <summary>
        /// Backing field for the old-spelled Chartvisulization name, kept so files saved under that
        /// name still load. Its value is never written back, because
        /// ShouldSerializeChartvisulization returns false.
        /// </summary>
        private bool chartvisulization;

        /// <summary>
        /// Backing field for the older EnableDrillDown name. AllowDrilldown is the property that
        /// carries the saved value.
        /// </summary>
        private bool enableDrillDown;

        /// <summary>
        /// Backing field for the IsComparision name as spelled. IsComparison carries the saved
        /// value.
        /// </summary>
        private bool isComparision;

        /// <summary>
        /// Holds the chart type read under the older MultiChartType name. The setter rewrites
        /// legacy enum spellings before storing it here.
        /// </summary>
        private ChartType multiChartType;

        /// <summary>
        /// Backing field for the ShowAdonmentInfo name as spelled. ShowAdornmentInfo is the one
        /// that gets saved.
        /// </summary>
        private bool showAdonmentInfo;

        /// <summary>
        /// Backing field for the legacy ShowXaxis name, which feeds ShowPrimaryXAxis.
        /// </summary>
        private bool showXaxis;

        /// <summary>
        /// Null means the older title setting was absent. In that case ShowPrimaryXAxisTitle is
        /// left untouched.
        /// </summary>
        private System.Nullable<bool> showXaxisTitle = null;

        /// <summary>
        /// Backing field for the legacy ShowYaxis name, which feeds ShowPrimaryYAxis.
        /// </summary>
        private bool showYaxis;

        /// <summary>
        /// Null means the older title setting was absent. In that case ShowPrimaryYAxisTitle is
        /// left untouched.
        /// </summary>
        private System.Nullable<bool> showYaxisTitle = null;

        /// <summary>
        /// The collection fields start empty, so a freshly built instance never hands out a null
        /// list. Their setters store whatever is assigned, null included.
        /// </summary>
        private List<SeriesColor> seriesColorPalette = new List<SeriesColor>();

        private List<CustomChartType> customComparisonTypes = new List<CustomChartType>();

        private List<CustomLegend> customLegends = new List<CustomLegend>();

        private List<CustomLegend> groupCustomLegends = new List<CustomLegend>();

        private List<string> plotAxisColumn = new List<string>();

        private List<string> plotAxisTypes = new List<string>();

        private List<SelectedRowValue> selectedValues = new List<SelectedRowValue>();

        private List<CustomLegend> seriesCustomLegends = new List<CustomLegend>();

        /// <summary>
        /// Observable, so bound views can react when sorting measures are added or removed.
        /// </summary>
        private ObservableCollection<HeaderAliasPair> sortingMeasures = new ObservableCollection<HeaderAliasPair>();

        /// <summary>
        /// Stores the normalized form. The setter turns "Asc" and "Desc" into the full words.
        /// </summary>
        private string sortType;

        /// <summary>
        /// Starts empty, so trend lines can be added without first creating the list.
        /// </summary>
        private List<TrendLine> trendLines = new List<TrendLine>();
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the values that indicates the text or number representing the integral part. 
        /// </summary>
        /// <value> The <see cref="string"/> value that represents the Abbreviated Format string which represents the integral part for the chart UI.</value>
        public string AbbreviatedString { get; set; }

        /// <summary>
        /// Gets or sets the adornment custom text.
        /// </summary>
        /// <value>
        /// The adornment custom text.
        /// </value>
        public string AdornmentCustomText { get; set; }

        /// <summary>
        /// Gets or sets the label overflow mode.
        /// </summary>
        /// <remarks>Applicable for only Column, Bar and Proportional stacked chart. </remarks>
        public string LabelOverflowMode { get; set; }

        /// <summary>
        /// Gets or sets the angle to be rotated for labels.
        /// </summary>
        /// <value>The enumeration value specifying the angle to be rotated in labels and supports all 360 degrees. Default value of AngleValue is 0. </value>
        public AxisLabelRotation AngleValue { get; set; }

        /// <summary>
        /// Gets or sets the label position for the chart.
        /// </summary>
        /// <value>The <see cref="string"/> value that represents the Chartdata Label for the chart UI. </value>
        public string ChartDataLabel { get; set; }

        /// <summary>
        /// Gets or sets the chart type for the chart. Chart types allowed in this property are 1) Area, 2)Bar, 3)Spline Area, 4)StackingArea, 5) Stacking Bar, 6) DoubleBar 7) Column 8) Line 9) Spline 10) Pareto 11) Pie 12) Donut 13) Proportion Stacking Column 14) Proportion Stacking Bar.  
        /// </summary>
        /// <value>The <see cref="string"/> value that represents the ChartType option for the chart UI.</value>
        public string ChartType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this item has Chart visualization option which converts Table into a Chart.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [chart visualization]; otherwise, <c>false</c>.
        /// </value>
        public bool ChartVisualization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this item has Chart visualization option which converts Table into a Chart.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [chartvisulization]; otherwise, <c>false</c>.
        /// </value>
        public bool Chartvisulization
        {
            get { return chartvisulization; }
            set 
            { 
                chartvisulization = value;
                // Only true is copied across. A false read from an old file therefore never clears
                // ChartVisualization. If either name holds true, the result is true whichever name
                // the deserializer meets first.
                if (chartvisulization)
                {
                    // Mirrors the value into the current property, so the legacy name never needs
                    // to be written.
                    this.ChartVisualization = chartvisulization;
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom comparison types.
        /// </summary>
        public List<CustomChartType> CustomComparisonTypes
        {
            get { return customComparisonTypes; }
            set { customComparisonTypes = value; }
        }

        /// <summary>
        /// Gets or sets the custom legends for labels.
        /// </summary>
        /// <value>The list of <see cref="CustomLegend" /> values used as custom legends.</value>
        public List<CustomLegend> CustomLegends
        {
            get { return customLegends; }
            set
            {
                customLegends = value;
            }
        }

        /// <summary>
        /// Gets or sets a list of Series Colors.
        /// </summary>
        /// <value>The series color palette.</value>
        public List<SeriesColor> SeriesColorPalette
        {
            get { return seriesColorPalette; }
            set { seriesColorPalette = value; }
        }

        /// <summary>
        /// Gets or sets the color set for chart.
        /// </summary>
        /// <value>
        /// The <see cref="Syncfusion.Dashboard.Core.CustomColor.ColorSets" /> option for chart.
        /// </value>
        public ColorSets ColorSets { get; set; }

        /// <summary>
        /// Gets or sets the values for custom legend series format.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the custom legend series format.</value>
        public string CustomLegendSeriesFormat { get; set; }

        /// <summary>
        /// Gets or sets the default custom text for secondary y-axis.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text for secondary y-axis.</value>
        public string DefaultSecondaryYAxisCustomText { get; set; }

        /// <summary>
        /// Gets or sets the default custom text for x-axis used in the chart.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text which is set to the chart x-Axis.</value>
        public string DefaultXCustomText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is using default palette.
        /// </summary>
        /// <value><c>true</c> if using default palette; otherwise, <c>false</c>.</value>
        public bool UseDefaultPalette { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show segment wise label].
        /// </summary>
        /// <value><c>true</c> if [show segment wise label]; otherwise, <c>false</c>.</value>
        public bool ShowSegmentWiseLabel { get; set; }

        /// <summary>
        /// Gets or sets the default custom text for y-axis.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text which is set to the chart y-Axis.</value>
        public string DefaultYCustomText { get; set; }

        /// <summary>
        /// Gets or sets the percentage value
        /// for how much the Donut should have a space in chart.
        /// </summary>
        /// <value>The <see cref="double" /> value that represents the percentage value
        /// for how much the Donut should have a space in chart.</value>
        public double DoughnutSize { get; set; }

        /// <summary>
        /// Gets or sets the pie doughnut coefficient.
        /// </summary>
        public double PieDoughnutCoefficient { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> option is EnableAnimation.
        /// </summary>
        /// <value><c>true</c> if [EnableAnimation]; otherwise, <c>false</c>.</value>
        public bool EnableAnimation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dashboard item has DrillDown option Enabled in chart that helps user to drill down into the visualized data along a specified dimensional hierarchy.
        /// </summary>
        public bool AllowDrilldown { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dashboard item has DrillDown option Enabled in chart that helps user to drill down into the visualized data along a specified dimensional hierarchy.
        /// </summary>
        public bool EnableDrillDown
        {
            get { return enableDrillDown; }
            set 
            { 
                enableDrillDown = value;
                // The same one-way rule as Chartvisulization applies. Only true flows into
                // AllowDrilldown, and a legacy false leaves it as it is.
                if (enableDrillDown)
                {
                    this.AllowDrilldown = enableDrillDown;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is use to show the TreeView Filter (where we could search and select many values at same time),    
        /// instead of radio button(filter out one element at a time.) 
        /// </summary>
        /// <value>
        ///   By default value is set to false, it shows default filter (single selection ) window(showing alias column value in radio button), if user sets <b> EnableTreeViewFilter </b> property to true then       
        ///   returns treeview filter (filtering columns and section will be filtered based on passing element )        </value>
        public bool EnableTreeViewFilter{ get; set; }

        /// <summary>
        /// Gets or sets the custom types for grouping.
        /// </summary>
        public List<CustomLegend> GroupCustomLegends
        {
            get { return groupCustomLegends; }
            set { groupCustomLegends = value;}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has adornment info].
        /// </summary>
        /// <value><c>true</c> if [has adornment info]; otherwise, <c>false</c>.</value>
        public bool HasAdornmentInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is adornment custom text].
        /// </summary>
        /// <value><c>true</c> if [is adornment custom text]; otherwise, <c>false</c>.</value>
        public bool IsAdornmentCustomText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is basic chart type].
        /// </summary>
        /// <value><c>true</c> if [is basic chart type]; otherwise, <c>false</c>.</value>
        public bool IsBasicChartType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is comparision.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is comparision; otherwise, <c>false</c>.
        /// </value>
        public bool IsComparision 
        {
            get { return isComparision; }
            set 
            { 
                isComparision = value;
                // Only true is forwarded to IsComparison. A legacy false leaves it unchanged.
                if (isComparision)
                {
                    this.IsComparison = isComparision;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is comparison.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is comparison; otherwise, <c>false</c>.
        /// </value>
        public bool IsComparison { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has custom legend.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has custom legend; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is general custom legend].
        /// </summary>
        /// <value><c>true</c> if [is general custom legend]; otherwise, <c>false</c>.</value>
        public bool IsGeneralCustomLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> has GroupCustomLegend.
        /// </summary>
        /// <value><c>true</c> if [is group custom legend]; otherwise, <c>false</c>.</value>
        public bool IsGroupCustomLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary custom text.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is primary custom text; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrimaryCustomText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secondary custom text.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is secondary custom text; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecondaryCustomText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secondary y axis custom text.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is secondary y axis custom text; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecondaryYAxisCustomText { get; set; }

        /// <summary>
        /// Gets or sets the legend position in the Donut and proportional chart.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the legend position in the Donut and proportional chart.</value>
        public string LegendPosition { get; set; }

        /// <summary>
        /// Gets or sets the measure value of a chart property.
        /// </summary>
        /// <value>The <see cref="string" /> value that determines the measure value of a chart.</value>
        public string Measure { get; set; }

        /// <summary>
        /// Gets or sets the type of chart.
        /// </summary>
        /// <value>The <see cref="ChartType" /> value that determines the type of chart.</value>
        public ChartType MultiChartType
        {
            get { return multiChartType; }
            set
            { 
                multiChartType = value;
                // Legacy enum names are mapped to their current spellings before anything else
                // reads the field, so the getter returns the normalized value. For example,
                // Stepline is stored as StepLine and Comparision as Comparison. Every other value
                // is kept as given.
                switch(multiChartType)
                {
                    case Syncfusion.Dashboard.Base.Serialization.ChartType.Stepline:
                    multiChartType = Syncfusion.Dashboard.Base.Serialization.ChartType.StepLine;
                    break;
                    case Syncfusion.Dashboard.Base.Serialization.ChartType.Comparision:
                    multiChartType = Syncfusion.Dashboard.Base.Serialization.ChartType.Comparison;
                    break;
                }
                // None counts as "not set" and never overwrites MultipleChartType. A default
                // legacy value therefore cannot erase a type already read from the current
                // property.
                if (multiChartType != Syncfusion.Dashboard.Base.Serialization.ChartType.None)
                {
                    MultipleChartType = multiChartType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the multiple type of chart.
        /// </summary>
        /// <value>The <see cref="ChartType" /> value that determines the multiple type of chart.</value>
        public ChartType MultipleChartType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is Percentage format.
        /// </summary>
        /// <value><c>true</c> if [Percentage format]; otherwise, <c>false</c>.</value>
        public bool PercentageFormat { get; set; }

        /// <summary>
        /// Gets or sets the PlotAxis column value.
        /// </summary>
        /// <value>
        /// The PlotAxis column value.
        /// </value>
        public List<string> PlotAxisColumn
        {
            // PlotAxisColumn and PlotAxisTypes are separate lists, and nothing here keeps them the
            // same length.
            get { return plotAxisColumn; }
            set { plotAxisColumn = value; }
        }

        /// <summary>
        /// Gets or sets the PlotAxis type.
        /// </summary>
        /// <value>
        /// The PlotAxis type.
        /// </value>
        public List<string> PlotAxisTypes
        {
            get { return plotAxisTypes; }
            set { plotAxisTypes = value; }
        }

        /// <summary>
        /// Gets or sets the format of the primary axis.
        /// </summary>
        /// <value><see cref="DataValueFormat" /> enum value of the <see cref="DataValueFormat" /> type.</value>
        public DataValueFormat PrimaryAxisFormat { get; set; }

        /// <summary>
        /// Gets or sets the format of the primary axis.
        /// </summary>
        /// <value><see cref="MeasureFormat" /> object that has all the formats in it.</value>
        public MeasureFormat PrimaryAxisFormatProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enabled trim].
        /// </summary>
        /// <value><c>true</c> if [enabled trim]; otherwise, <c>false</c>.</value>
        public bool PrimaryAxisLabelTrim { get; set; }

        /// <summary>
        /// Gets or sets the format for the Secondary axis.
        /// </summary>
        /// <value><see cref="DataValueFormat" /> enum value of the <see cref="DataValueFormat" /> type.</value>
        public DataValueFormat SecondaryAxisFormat { get; set; }

        /// <summary>
        /// Gets or sets the format for the Secondary axis.
        /// </summary>
        /// <value><see cref="MeasureFormat" /> object that has all the formats in it.</value>
        public MeasureFormat SecondaryAxisFormatProperties { get; set; }

        /// <summary>
        /// Gets or sets the secondary y-axis custom text.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text for secondary y-axis.</value>
        public string SecondaryYAxisCustomText { get; set; }

        /// <summary>
        /// Gets or sets the selected values.
        /// </summary>
        /// <value>The list of <see cref="SelectedRowValue" /> values.</value>
        public List<SelectedRowValue> SelectedValues
        {
            get { return selectedValues; }
            set { selectedValues = value; }
        }

        /// <summary>
        /// Gets or sets the series custom legends.
        /// </summary>
        /// <value>The list of <see cref="CustomLegend" /> values used for the series.</value>
        public List<CustomLegend> SeriesCustomLegends
        { 
            get { return seriesCustomLegends; }
            set { seriesCustomLegends = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is adonment info.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is adonment info; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAdonmentInfo
        {
            get { return showAdonmentInfo; }
            set
            { 
                showAdonmentInfo = value;
                // Only true reaches ShowAdornmentInfo. A false under the old name leaves it
                // unchanged.
                if (showAdonmentInfo)
                {
                    this.ShowAdornmentInfo = showAdonmentInfo;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show adornment info].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show adornment info]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAdornmentInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> has ShowAngleValues.
        /// </summary>
        /// <value><c>true</c> if [has angle values]; otherwise, <c>false</c>.</value>
        public bool ShowAngleValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is ChartHeader.
        /// </summary>
        /// <value><c>true</c> if [Chart header]; otherwise, <c>false</c>.</value>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show horizontal line].
        /// </summary>
        /// <value><c>true</c> if [show horizontal line]; otherwise, <c>false</c>.</value>
        public bool ShowHorizontalLine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is visible as legends or not.
        /// </summary>
        /// <value><c>true</c> if [legends]; otherwise, <c>false</c>.</value>
        public bool ShowLegends { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show marker].
        /// </summary>
        /// <value><c>true</c> if [show marker]; otherwise, <c>false</c>.</value>
        public bool ShowMarker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible with second axis gridline
        /// </summary>
        /// <value><c>true</c> if [show second axis grid line]; otherwise, <c>false</c>.</value>
        public bool ShowSecondaryAxisGridLine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible with second axis Labelname
        /// </summary>
        /// <value><c>true</c> if [show second axis]; otherwise, <c>false</c>.</value>
        public bool ShowSecondaryYAxis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible with second axis title
        /// </summary>
        public System.Nullable<bool> ShowSecondaryYAxisTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show vertical line].
        /// </summary>
        /// <value><c>true</c> if [show vertical line]; otherwise, <c>false</c>.</value>
        public bool ShowVerticalLine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is visible in x-Axis or not.
        /// </summary>
        /// <value><c>true</c> if [show Xaxis]; otherwise, <c>false</c>.</value>
        public bool ShowXaxis
        {
            get { return showXaxis; }
            set
            { 
                showXaxis = value;
                // Only true is copied to ShowPrimaryXAxis. A false under the old name leaves it
                // unchanged.
                if (showXaxis)
                {
                    this.ShowPrimaryXAxis = showXaxis;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is visible in x-Axis or not.
        /// </summary>
        /// <value><c>true</c> if [show Xaxis]; otherwise, <c>false</c>.</value>
        public bool ShowPrimaryXAxis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show xaxis title].
        /// </summary>
        /// <value><c>true</c> if [show xaxis title]; otherwise, <c>false</c>.</value>
        public System.Nullable<bool> ShowXaxisTitle
        {
            get { return showXaxisTitle; }
            set
            {
                showXaxisTitle = value;
                // Unlike the plain bool legacy properties, any non-null value is forwarded here,
                // false included, because null already stands for "not given". For example, true
                // or false overwrites ShowPrimaryXAxisTitle, while null leaves it as it was.
                if (showXaxisTitle != null)
                {
                    this.ShowPrimaryXAxisTitle = showXaxisTitle;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show primary x axis title].
        /// </summary>
        /// <value><c>true</c> if [show primary x axis title]; otherwise, <c>false</c>.</value>
        public System.Nullable<bool> ShowPrimaryXAxisTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is visible in y-Axis or not.
        /// </summary>
        /// <value><c>true</c> if [show Yaxis]; otherwise, <c>false</c>.</value>
        public bool ShowYaxis
        {
            get { return showYaxis; }
            set 
            {
                showYaxis = value;
                // Only true is copied to ShowPrimaryYAxis. A false under the old name leaves it
                // unchanged.
                if (showYaxis)
                {
                    this.ShowPrimaryYAxis = showYaxis; 
                }
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartItemSettings" /> is visible in y-Axis or not.
        /// </summary>
        /// <value><c>true</c> if [show Yaxis]; otherwise, <c>false</c>.</value>
        public bool ShowPrimaryYAxis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show yaxis title].
        /// </summary>
        /// <value><c>true</c> if [show yaxis title]; otherwise, <c>false</c>.</value>
        public System.Nullable<bool> ShowYaxisTitle
        {
            get { return showYaxisTitle; }
            set 
            { 
                showYaxisTitle = value;
                // Any non-null value, false included, overwrites ShowPrimaryYAxisTitle. Null
                // leaves it alone.
                if (showYaxisTitle != null)
                {
                    this.ShowPrimaryYAxisTitle = showYaxisTitle; 
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show primary y axis title].
        /// </summary>
        /// <value><c>true</c> if [show primary y axis title]; otherwise, <c>false</c>.</value>
        public System.Nullable<bool> ShowPrimaryYAxisTitle { get; set; }

        /// <summary>
        /// Gets or sets the sorted dimension.
        /// </summary>
        /// <value>The sorted dimension.</value>
        public HeaderAliasPair SortedDimension { get; set; }

        /// <summary>
        /// Gets or sets the sorted measure.
        /// </summary>
        /// <value>The sorted measure.</value>
        public HeaderAliasPair SortedMeasure { get; set; }

        /// <summary>
        /// Gets or sets the sorting measures.
        /// </summary>
        /// <value>
        /// The sorting measures.
        /// </value>
        public ObservableCollection<HeaderAliasPair> SortingMeasures
        {
            get { return sortingMeasures; }
            // Assigning a new collection replaces the instance. Anything subscribed to the old
            // collection's change events stops hearing about later changes.
            set { sortingMeasures = value; }
        }

        /// <summary>
        /// Gets or sets the index value of sort dimension.
        /// </summary>
        /// <value>The <see cref="int" /> value that represents the Index value of sort dimenison.</value>
        public int SortingSelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the type of the sort for the chart. Values allowed in this property are 1) Ascending 2) Descending.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the SortType option for the chart UI.</value>
        public string SortType 
        {
            get
            {
                return sortType;
            }
            set
            {
                sortType = value;
                // The short values are expanded to the full words. The match is exact and
                // case-sensitive, so "asc" or "Ascending" stay as given, and null is stored as
                // null without error. For example, "Desc" is read back as "Descending".
                switch (sortType)
                {
                    case "Asc":
                       sortType = "Ascending";
                       break;
                    case "Desc":
                       sortType = "Descending";
                       break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of label Angle position.
        /// </summary>
        public AxisLabelRotation ValueLabelAngle { get; set; }

        /// <summary>
        /// Gets or sets the trend lines.
        /// </summary>
        /// <value>
        /// The trend lines.
        /// </value>
        public List<TrendLine> TrendLines
        {
            get { return trendLines; }
            set { trendLines = value; }
        }

        /// <summary>
        /// Gets or sets the custom text for x-axis used in the comparison chart and sorting chart.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text which is set to the chart x-Axis.</value>
        public string XCustomText { get; set; }

        /// <summary>
        /// Gets or sets the custom text for y-axis used in the comparison chart and sorting chart.
        /// </summary>
        /// <value>The <see cref="string" /> value that represents the label text for the chart UI.</value>
        public string YCustomText { get; set; }

        #region ShoudSerializeMethods
        /// <summary>
        /// To check serialize of Chartvisulization
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize chartvisulization]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeChartvisulization() 
        {
            // Newtonsoft.Json calls ShouldSerialize methods named after a property. Returning
            // false keeps this legacy name out of saved output while it can still be read on load.
            // The same holds for each method in this region.
            return false;
        }

        /// <summary>
        /// To check serialize of EnableDrillDown
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize enable drill down]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableDrillDown() 
        { 
            // EnableDrillDown is only read, never written. AllowDrilldown carries the value into
            // output.
            return false;
        }

        /// <summary>
        /// To check serialize of IsComparision
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize is comparision]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeIsComparision()
        {
            return false;
        }

        /// <summary>
        /// To check serialize of MultiChartType
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize multi chart type]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMultiChartType() 
        {
            // MultiChartType is never written. Its normalized value reaches output through
            // MultipleChartType, unless it was None.
            return false;
        }

        /// <summary>
        /// To check serialize of ShowAdonmentInfo
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize show adonment info]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowAdonmentInfo() 
        {
            return false;
        }

        /// <summary>
        /// To check serialize of ShowXaxis
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize show xaxis]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowXaxis()
        {
            return false;
        }

        /// <summary>
        /// To check serialize of ShowXaxisTitle
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize show xaxis title]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowXaxisTitle()
        {
            // Never written, so a saved file carries only ShowPrimaryXAxisTitle for this setting.
            return false;
        }

        /// <summary>
        /// To check serialize of ShowYaxis
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize show yaxis]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowYaxis() 
        {
            return false;
        }

        /// <summary>
        /// To check serialize of ShowYaxisTitle
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize show yaxis title]; otherwise, <c>false</c>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowYaxisTitle()
        {
            return false;
        }
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartItemSettings" /> class.
        /// </summary>
        public ChartItemSettings()
        {
            // Label trimming starts off. A loaded file or a caller must turn it on.
            this.PrimaryAxisLabelTrim = false;
        }
        #endregion
    }
}
