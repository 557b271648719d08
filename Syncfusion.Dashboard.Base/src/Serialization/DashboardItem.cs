using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Common;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Stored as elements of the SliderValues lists on DashboardLayout and DashboardSettings.
    /// </summary>
    public class CanvasSettings
    {
        /// <summary>
        /// If Gridlines are to be displayed in the Canvas dendering area
        /// </summary>
        /// <value><b>true</b> if [show grid lines]; otherwise, <b>false</b>.</value>
        public bool ShowGridLines { get; set; }
    }

    /// <summary>
    /// Colors are kept as plain strings with no format check; Opacity is 0 unless set.
    /// </summary>
    public class SparkLineSettings
    {
        /// <summary>
        /// Gets or sets the color of the low point.
        /// </summary>
        /// <value>The color of the low point.</value>
        public string LowValueColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the high point.
        /// </summary>
        /// <value>The color of the high point.</value>
        public string HighValueColor { get; set; }

        /// <summary>
        /// Gets or sets type of the high low value.
        /// </summary>
        /// <value>The type of the high low value.</value>
        public SparkLineType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether markers are shown.
        /// </summary>
        /// <value><c>true</c> if markers are shown; otherwise, <c>false</c>.</value>
        public bool ShowMarker { get; set; }

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>value of.</value>
        public double Opacity { get; set; }
    }


    /// <summary>
    /// Structure of web dashboard item (a widget)
    /// </summary>
    [XmlInclude(typeof(ChartItem))]
    [XmlInclude(typeof(GridItem))]
    [XmlInclude(typeof(CardItem))]
    [XmlInclude(typeof(ComparisonChartItem))]
    [XmlInclude(typeof(ProportionChartItem))]
    [XmlInclude(typeof(CheckBoxItem))]
    [XmlInclude(typeof(ComboBoxItem))]
    [XmlInclude(typeof(DatePickerItem))]
    [XmlInclude(typeof(GaugeItem))]
    [XmlInclude(typeof(ImageItem))]
    [XmlInclude(typeof(LabelItem))]
    [XmlInclude(typeof(ListBoxItem))]
    [XmlInclude(typeof(BubbleMapItem))]
    [XmlInclude(typeof(ChoroplethMapItem))]
    [XmlInclude(typeof(PivotGridItem))]
    [XmlInclude(typeof(RangeNavigatorItem))]
    [XmlInclude(typeof(RangeSliderItem))]
    [XmlInclude(typeof(TreeMapItem))]
    [XmlInclude(typeof(FilterItem))]
    [XmlInclude(typeof(HeatMapItem))]
    [XmlInclude(typeof(CustomWidgetItem))]
    [XmlInclude(typeof(RTEItem))]
    public class DashboardItem
    {
        #region [Private Members]

        /// <summary>
        /// The XmlInclude list above lets XmlSerializer read and write each listed subclass
        /// wherever a DashboardItem is expected, tagging it with xsi:type; a subclass not listed
        /// there fails to serialize through a DashboardItem reference. These three backing fields
        /// belong to DatasourceName, EnableDrillThorugh and Type; each setter forwards into its
        /// counterpart property, and none of the three is written to XML.
        /// </summary>
        private string datasourceName;
        private bool enableDrillThorugh;
        private ItemType type;

        #endregion


        #region [Public Members]
        /// <summary>
        /// Column number at which the Dashboard Item is placed
        /// </summary>
        [XmlAttribute]
        public int Column { get; set; }

        /// <summary>
        /// Total Number of columns occupied by the Dashboard item
        /// </summary>
        [XmlAttribute]
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Details of links to be rendered for the dashboard item.
        /// </summary>
        public DashboardLink DashboardLinks { get; set; }

        /// <summary>
        /// To get Datasource Name
        /// </summary>
        [XmlAttribute]
        public string DatasourceName
        {
            get
            {
                return this.datasourceName;
            }
            set
            {
                this.datasourceName = value;
                // Assigning null clears only the backing field and leaves DataSource as is; any
                // non-null value, even an empty string, overwrites DataSource. Example:
                // DatasourceName = "Sales" also makes DataSource "Sales".
                if (this.datasourceName != null)
                    this.DataSource = this.datasourceName;
            }
        }

        /// <summary>
        /// DataSource Name for OlapDataSources
        /// </summary>
        [XmlAttribute]
        public string DataSource { get; set; }

        /// <summary>
        /// DataSource Unique Name for OlapDataSources
        /// </summary>
        [XmlAttribute]
        public string UniqueDataSourceName { get; set; }
        /// <summary>
        /// DataSource Version
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Display name of the report
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Drillthrough is allowed or not.
        /// </summary>
        public bool EnableDrillThorugh
        {
            get { return this.enableDrillThorugh; }
            // Only true is forwarded: setting EnableDrillThorugh to false leaves
            // EnableDrillThrough unchanged, so this property can turn drill-through on but never
            // off.
            set { this.enableDrillThorugh = value; if (enableDrillThorugh) this.EnableDrillThrough = this.enableDrillThorugh; }
        }

        /// <summary>
        /// Drillthrough is allowed or not.
        /// </summary>
        public bool EnableDrillThrough { get; set; }

        /// <summary>
        /// Define whether the tree view filteration is enabled or not for the widget
        /// </summary>
        public bool EnableTreeViewFilter { get; set; }

        /// <summary>
        /// GUID of dashboard item. Combination of widget name and report name forms unique GUID.
        /// </summary>
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Dashboard item is ignoring all the filters in filter panel.
        /// </summary>
        public bool IgnoreMasterFilter { get; set; }

        /// <summary>
        /// Allowing to slect first column by default in ComboBox checkbox
        /// </summary>
        public bool SelectFirstItemByDefault { get; set; }

        /// <summary>
        /// List of indeces to select by default when loading the widget
        /// </summary>
        public string DefaultSelectedIndices { get; set; }

        /// <summary>
        /// Definious whether the widget is configured or not.
        /// </summary>
        public bool IsControlConfigured { get; set; }

        /// <summary>
        /// If the current widget is IgnoreMasterFilter=false,and if it is crossing the datasource then by default
        /// the IsCrossDataSourceFilter will be set to true
        /// </summary>
        public bool IsCrossDataSourceFilter { get; set; }

        /// <summary>
        /// If the Report is linked to some reports.
        /// </summary>
        public bool IsLinked { get; set; }

        /// <summary>
        /// Dashboard item is acting as a master filter
        /// </summary>
        public bool IsMasterFilter { get; set; }

        /// <summary>
        /// Adding values to Knockout Template to map with Canvas
        /// </summary>
        public bool IsNotInCanvas { get; set; }

        /// <summary>
        /// Label of the widget
        /// </summary>
        public LabelSettings Label { get; set; }

        /// <summary>
        /// Unique name of dashboard item. Widget name without space
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Position of dashboard item
        /// </summary>
        public DashboardItemSettings Position { get; set; }

        /// <summary>
        /// Report Name associated with the widget
        /// </summary>
        [XmlAttribute]
        public string ReportName { get; set; }

        /// <summary>
        /// Schema for widget rendering
        /// </summary>
        public bool Responsive { get; set; }

        /// <summary>
        /// Row number at which the Dashboard Item is placed
        /// </summary>
        [XmlAttribute]
        public int Row { get; set; }

        /// <summary>
        /// Total Number of rows occupied by the Dashboard item
        /// </summary>
        [XmlAttribute]
        public int RowSpan { get; set; }

        /// <summary>
        /// Name of the Widget that corresponds to selected type of the dashboard item
        /// </summary>
        [XmlAttribute]
        public string WidgetName { get; set; }

        /// <summary>
        /// GUID of Widget that corresponds to selected type of the dashboard item
        /// </summary>
        [XmlAttribute]
        public Guid WidgetGuid { get; set; }

        /// <summary>
        /// To get Widget Type
        /// </summary>
        [XmlAttribute]
        public ItemType Type
        {
            get { return this.type; }
            set
            {
                type = value;
                // DrillDownChart is stored as DrilldownChart, so the getter never returns
                // DrillDownChart.
                if (type == ItemType.DrillDownChart)
                    type = ItemType.DrilldownChart;
                // Zero, the enum's default, is kept in Type but not copied, so WidgetType keeps
                // whatever it held. Example: Type = DrillDownChart sets both Type and WidgetType
                // to DrilldownChart.
                if (type != 0)
                    WidgetType = type;
            }
        }

        /// <summary>
        /// To get Widget Type
        /// </summary>
        [XmlAttribute]
        public ItemType WidgetType { get; set; }

        /// <summary>
        /// Report Unique Name string
        /// </summary>
        [XmlAttribute]
        public string UniqueReportName { get; set; }
        #endregion

        #region [Private Members]
        /// <summary>
        /// Starts empty so callers can add without a null check; the setter can still replace it
        /// with null.
        /// </summary>
        private List<SelectedFilterValue> selectedFilterValues = new List<SelectedFilterValue>();
        #endregion

        #region [Public Members]

        /// <summary>
        /// Filter Values selected from the grid Header/ Chaart double-click filtering
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterValues
        {
            get { return selectedFilterValues; }
            set { selectedFilterValues = value; }
        }
        #endregion

        #region [Methods]
        /// <summary>
        /// XmlSerializer calls ShouldSerialize followed by the property name; returning false means
        /// DatasourceName is read from XML but never written, so saved files carry only DataSource.
        /// EditorBrowsable hides these hooks from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDatasourceName()
        {
            return false;
        }

        /// <summary>
        /// EnableDrillThorugh is accepted on load only; the value is saved through
        /// EnableDrillThrough.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableDrillThorugh()
        {
            return false;
        }

        /// <summary>
        /// Type is accepted on load only; WidgetType carries the value when saving, so a reloaded
        /// file gets its widget type from WidgetType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeType()
        {
            return false;
        }
        #endregion
    }


    /// <summary>
    /// Specifies the Dahboard Item Collection Structure.
    /// </summary>
    public class DashboardItemCollection : List<DashboardItem>
    {
        /// <summary>
        /// Total no of columns avaiable in a Dashboard screen
        /// </summary>
        [XmlAttribute]
        public int ColumnCount { get; set; }

        /// <summary>
        /// Total no of rows avaiable in a Dashboard screen
        /// </summary>
        [XmlAttribute]
        public int RowCount { get; set; }
    }


    /// <summary>
    /// Specifies the DashboardItemHeader Settings Structure.
    /// </summary>
    public class DashboardItemHeaderSettings
    {
        #region [Private Variables]
        /// <summary>
        /// No initializer: Titleparameters is null until set, while LabelParameters starts as an
        /// empty list.
        /// </summary>
        private List<ParameterColumn> titleparameters;
        #endregion

        #region [Public Variables]
        public string Description { get; set; }

        public bool EnableComment { get; set; }

        public string TextAlignment { get; set; }

        public string Title { get; set; }

        public List<ParameterColumn> Titleparameters
        {
            get
            {
                return titleparameters;
            }
            set
            {
                titleparameters = value;
                // A non-null list is shared, not copied: LabelParameters then returns the same
                // instance, so items added through either property appear in both. Null leaves
                // LabelParameters unchanged.
                if (titleparameters != null)
                    labelParameters = titleparameters;
            }
        }

        public List<ParameterColumn> LabelParameters
        {
            get
            {
                return labelParameters;
            }
            set
            {
                labelParameters = value;
            }
        }

        #endregion

        #region [Methods]
        /// <summary>
        /// Titleparameters is read from XML but never written; LabelParameters carries the value
        /// when saving.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTitleparameters()
        {
            return false;
        }

        #endregion

        #region private members
        /// <summary>
        /// Declared last but still initialized before the constructor body and any setter run, so
        /// Titleparameters can replace it during load.
        /// </summary>
        private List<ParameterColumn> labelParameters = new List<ParameterColumn>();
        #endregion
    }

    /// <summary>
    /// Specifies the DashboardItemSettings Structure.
    /// </summary>
    public class DashboardItemSettings
    {
        #region [Public Variables]
        /// <summary>
        /// Plain position and size values with no range or unit checks; each is 0 unless set.
        /// </summary>
        public double Height { get; set; }

        public double Left { get; set; }

        public double TileHeight { get; set; }

        public double TileWidth { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }
        #endregion
    }


    /// <summary>
    /// Specifies the DashboardLayout Structure.
    /// </summary>
    public class DashboardLayout
    {

        #region [Private Variables]
        /// <summary>
        /// These collections start empty, so a layout built in code or read from XML without these
        /// elements exposes empty collections rather than null. They are separate instances from
        /// the same-named collections on DashboardSettings.
        /// </summary>
        private DataSourceCollection dataSources = new DataSourceCollection();
        private DashboardItemCollection layout = new DashboardItemCollection();
        private List<CanvasSettings> sliderValues = new List<CanvasSettings>();
        #endregion
        #region [Public Variables]

        /// <summary>
        /// Gets or sets Canvas Layout(Will be displayed if @IsWidget = true)
        /// </summary>
        /// <value>
        /// The CL.
        /// </value>
        [XmlAttribute]
        public string CanvasLayout { get; set; }

        /// <summary>
        /// Gets or sets the column count(Will be displayed if @IsWidget = true)
        /// </summary>
        /// <value>
        /// The column count.
        /// </value>
        [XmlAttribute]
        public int ColumnCount { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the dashboard id.
        /// </summary>
        /// <value>
        /// The dashboard id.
        /// </value>
        [XmlAttribute]
        public string DashboardId { get; set; }

        /// <summary>
        /// Gets or sets the filter layout id.
        /// </summary>
        /// <value>
        /// The filter layout id.
        /// </value>
        [XmlAttribute]
        public Guid FilterId { get; set; }

        /// <summary>
        /// Gets or sets the the name of the filter.
        /// </summary>
        /// <value>
        /// The name of the filter.
        /// </value>
        [XmlAttribute]
        public string FilterName { get; set; }

        /// <summary>
        /// Gets or sets the data sources.
        /// </summary>
        /// <value>
        /// The data sources.
        /// </value>
        public DataSourceCollection DataSources
        {
            get { return dataSources; }
            set { dataSources = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is widget.
        /// </summary>
        /// <value><c>true</c> if this instance is widget; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool IsWidget { get; set; }
        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>The layout.</value>
        public DashboardItemCollection Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>
        /// Gets or sets the row count(Will be displayed if @IsWidget = true).
        /// </summary>
        /// <value>The row count.</value>
        [XmlAttribute]
        public int RowCount { get; set; }

        /// <summary>
        /// Gets or sets the Canvas Settings.
        /// </summary>
        /// <value>
        /// The slider values.
        /// </value>
        public List<CanvasSettings> SliderValues
        {
            get { return sliderValues; }
            set { sliderValues = value; }
        }
        #endregion
    }

    /// <summary>
    /// Specifies the Link related definitions
    /// </summary>
    public class DashboardLink
    {
        #region [Private Members]
        /// <summary>
        /// All three collections start empty; their setters replace the instance, so a reference
        /// kept to the old collection no longer reflects this link.
        /// </summary>
        private List<MasterWidgetDetail> masterWidgetCollection = new List<MasterWidgetDetail>();
        private List<string> passingParameters = new List<string>();
        /// <summary>
        /// An ObservableCollection, so bindings see URL entries being added or removed; the two
        /// List fields raise no such notifications.
        /// </summary>
        private ObservableCollection<GridColumnUrlDetails> columnUrlDetailsList = new ObservableCollection<GridColumnUrlDetails>();
        #endregion

        #region [PROPERTIES]
        /// <summary>
        /// Gets or sets the list for passing field width external urls
        /// </summary>
        /// <value>Url List</value>
        public ObservableCollection<GridColumnUrlDetails> ColumnUrlDetailsList
        {
            get
            {
                return columnUrlDetailsList;
            }
            set
            {
                columnUrlDetailsList = value;
            }
        }

        /// <summary>
        /// Determines the Grid Url type(Header Url/Field url/Row Url)
        /// </summary>
        public UrlLinkType GridUrlType { get; set; }

        /// <summary>
        /// Determines the Report Link Type
        /// </summary>
        public LinkType LinkType { get; set; }

        /// <summary>
        /// Determines whether the Link Settings has any error while configuring in the Linkwindow. 
        /// </summary>
        public bool HasErrors { get; set; }

        /// <summary>
        /// Determines whether the report is Linked for current widget.
        /// </summary>
        public bool IsReportLinked { get; set; }

        /// <summary>
        /// Gets the master widget list from LinkSettings
        /// </summary>
        public List<MasterWidgetDetail> MasterWidgetCollection
        {
            get
            {
                return masterWidgetCollection;
            }
            set
            {
                masterWidgetCollection = value;
            }
        }

        /// <summary>
        /// Gets the passing parameters from the grid report Url to the respected urls in cell.
        /// </summary>
        public List<string> PassingParameters
        {
            get
            {
                return passingParameters;
            }
            set
            {
                passingParameters = value;
            }
        }

        /// <summary>
        /// Provides the report name for linking (Serpent or Any webpage)
        /// </summary>
        public string ReportDisplayName { get; set; }

        /// <summary>
        /// Provides the report unique name for linking (Serpent)
        /// </summary>
        public string ReportUniqueName { get; set; }

        /// <summary>
        /// Gets file path to fetch if the Report UrlLink is provided
        /// </summary>
        public string ReportUrlPath { get; set; }

        /// <summary>
        /// Determines the navigation for the URL(self or blank),
        /// </summary>
        public string Target { get; set; }

        #endregion
    }

    /// <summary>
    /// Specifies the dashboard settings structure
    /// </summary>
    public class DashboardSettings
    {
        #region [Private Variables]
        /// <summary>
        /// Every collection starts empty, so a dashboard deserialized without a given element still
        /// exposes an empty collection instead of null.
        /// </summary>
        private List<BubbleMapItem> bubbleMapItem = new List<BubbleMapItem>();
        private List<CardItem> cardItem = new List<CardItem>();
        private List<ChartItem> chartItem = new List<ChartItem>();
        private List<CheckBoxItem> checkBoxItem = new List<CheckBoxItem>();
        private List<ChoroplethMapItem> choroplethMapItem = new List<ChoroplethMapItem>();
        private List<ComparisonChartItem> comparisonChartItem = new List<ComparisonChartItem>();
        private DataSourceCollection dataSources = new DataSourceCollection();
        private List<DatePickerItem> datePickerItem = new List<DatePickerItem>();
        private List<ComboBoxItem> filterComboBoxItem = new List<ComboBoxItem>();
        /// <summary>
        /// FilterLayouts uses DashboardItemCollection like Layout, so filter-panel entries carry
        /// the same placement attributes as widgets.
        /// </summary>
        private DashboardItemCollection filterLayouts = new DashboardItemCollection();
        private List<GaugeItem> gaugeItem = new List<GaugeItem>();
        private List<GridItem> gridItem = new List<GridItem>();
        private List<ImageItem> imageItem = new List<ImageItem>();
        private List<LabelItem> labelItem = new List<LabelItem>();
        private DashboardItemCollection layout = new DashboardItemCollection();
        private List<ListBoxItem> listBoxItem = new List<ListBoxItem>();
        private List<MasterSlaveFilterAction> masterSlaveFilterActions = new List<MasterSlaveFilterAction>();
        private List<ParameterColumn> parameterColumns = new List<ParameterColumn>();
        private List<PivotGridItem> pivotGridItem = new List<PivotGridItem>();
        private List<ProportionChartItem> proportionChartItem = new List<ProportionChartItem>();
        private List<RangeNavigatorItem> rangeNavigatorItem = new List<RangeNavigatorItem>();
        private List<RangeSliderItem> rangeSliderItem = new List<RangeSliderItem>();
        private List<CanvasSettings> sliderValues = new List<CanvasSettings>();
        private List<TreeMapItem> treeMapItem = new List<TreeMapItem>();
        private List<UserFilter> userFilters = new List<UserFilter>();
        private List<CustomWidgetItem> customWidgetItem = new List<CustomWidgetItem>();
        #endregion

        #region [Constructors]
        /// <summary>
        /// Initializes a new instance of the dashboard class.
        /// </summary>
        public DashboardSettings()
        {
            // The constructor gives the four nested settings objects non-null defaults;
            // XmlSerializer calls it before reading, so a file that omits one of these elements
            // still yields a non-null object. Their setters accept null if assigned explicitly.
            GlobalRangeFilter = new RangeNavigatorSettings();
            RefreshSetting = new AutoRefreshSetting();
            this.PublishProperties = new PublishProperties();
            TitleProperties = new DashboardItemHeaderSettings();
        } 
        #endregion

        #region [Public Variables]

        /// <summary>
        /// Opacity of the background image should be a double value bewteen 0 and 1, where as 0 represents that the Background image would be fully transparent, and 1 represents that the Backgorund Image would be solid and opaque.
        /// </summary>
        [XmlAttribute]
        public double BackgroundImageOpacity { get; set; }

        /// <summary>
        /// Details of BubbleMap Items Specification in the Dashboard
        /// </summary>
        public List<BubbleMapItem> BubbleMapItem
        {
            get { return bubbleMapItem; }
            set { bubbleMapItem = value; }
        }

        /// <summary>
        /// Gets or sets Canvas Layout(Will be displayed if @IsWidget = true)
        /// </summary>
        [XmlAttribute]
        public string CanvasLayout { get; set; }

        /// <summary>
        /// Details of CustomWidget Items Specification in the Dashboard
        /// </summary>
        public List<CustomWidgetItem> CustomWidgetItem
        {
            get { return customWidgetItem; }
            set { customWidgetItem = value; }
        }

        /// <summary>
        /// Details of Card Items Specification in the Dashboard
        /// </summary>
        public List<CardItem> CardItem
        {
            get { return cardItem; }
            set { cardItem = value; }
        }

        /// <summary>
        /// Details of Chart Items Specification in the Dashboard
        /// </summary>
        public List<ChartItem> ChartItem
        {
            get { return chartItem; }
            set { chartItem = value; }
        }

        /// <summary>
        /// Details of Check Box Items Specification in the Dashboard
        /// </summary>
        public List<CheckBoxItem> CheckBoxItem
        {
            get { return checkBoxItem; }
            set { checkBoxItem = value; }
        }

        /// <summary>
        /// Represents the collection of Choropleth Map Items in Dashboard
        /// </summary>
        public List<ChoroplethMapItem> ChoroplethMapItem
        {
            get { return choroplethMapItem; }
            set { choroplethMapItem = value; }
        }

        /// <summary>
        /// Gets or sets the column count(Will be displayed if @IsWidget = true)
        /// </summary>
        /// <value>The column count.</value>
        [XmlAttribute]
        public int ColumnCount { get; set; }

        /// <summary>
        /// Details of Comparison Chart Items Specification in the Dashboard
        /// </summary>
        public List<ComparisonChartItem> ComparisonChartItem
        {
            get { return comparisonChartItem; }
            set { comparisonChartItem = value; }
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        [XmlAttribute]
        public string Culture { get; set; }

        /// <summary>
        /// Details of Data Sources
        /// </summary>
        public DataSourceCollection DataSources
        {
            get { return dataSources; }
            set { dataSources = value; }
        }

        /// <summary>
        /// Details of DatePicker Items Specification in the Dashboard
        /// </summary>
        public List<DatePickerItem> DatePickerItem
        {
            get { return datePickerItem; }
            set { datePickerItem = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [XmlAttribute]
        public string Description { get; set; }

        /// <summary>
        /// Represents the selected Designer's background color
        /// </summary>
        [XmlAttribute]
        public string DesignerBackground { get; set; }

        /// <summary>
        /// Details of comboBox collection 
        /// </summary>
        public List<ComboBoxItem> FilterComboBoxItem
        {
            get { return filterComboBoxItem; }
            set { filterComboBoxItem = value; }
        }

        /// <summary>
        /// Gets filter layout collections Specification in the Dashboard
        /// </summary>
        public DashboardItemCollection FilterLayouts
        {
            get { return filterLayouts; }
            set { filterLayouts = value; }
        }

        /// <summary>
        /// Details of Gauge Items Specification in the Dashboard
        /// </summary>
        public List<GaugeItem> GaugeItem
        {
            get { return gaugeItem; }
            set { gaugeItem = value; }
        }

        /// <summary>
        /// Represents the global filter configuration for DashboardViewer Control
        /// </summary>
        public RangeNavigatorSettings GlobalRangeFilter { get; set; }

        /// <summary>
        /// Details of Grid Items Specification in the Dashboard
        /// </summary>
        public List<GridItem> GridItem
        {
            get { return gridItem; }
            set { gridItem = value; }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlAttribute]
        public Guid Id { get; set; }


        /// <summary>
        /// Details of Image Items Specification in the Dashboard
        /// </summary>
        public List<ImageItem> ImageItem
        {
            get { return imageItem; }
            set { imageItem = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is widget.
        /// </summary>
        /// <value><c>true</c> if this instance is widget; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool IsWidget { get; set; }
        /// <summary>
        /// Details of Label Items Specification in the Dashboard
        /// </summary>
        public List<LabelItem> LabelItem
        {
            get { return labelItem; }
            set { labelItem = value; }
        }

        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>The layout.</value>
        public DashboardItemCollection Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>
        /// Collection of ListBox used for the filtering mechanism among the widgets
        /// </summary>
        public List<ListBoxItem> ListBoxItem
        {
            get { return listBoxItem; }
            set { listBoxItem = value; }
        }

        /// <summary>
        /// Specifies the Master Slave Actions in a Dashboard
        /// </summary>
        public List<MasterSlaveFilterAction> MasterSlaveFilterActions
        {
            get { return masterSlaveFilterActions; }
            set { masterSlaveFilterActions = value; }
        }

        /// <summary>
        /// Gets or sets the parameter columns.
        /// </summary>
        /// <value>The parameter columns.</value>
        public List<ParameterColumn> ParameterColumns
        {
            get { return parameterColumns; }
            set { parameterColumns = value; }
        }

        /// <summary>
        /// Details of PivotGrid Items Specification in the Dashboard
        /// </summary>
        public List<PivotGridItem> PivotGridItem
        {
            get { return pivotGridItem; }
            set { pivotGridItem = value; }
        }

        /// <summary>
        /// Details of ProportionChart Items Specification in the Dashboard
        /// </summary>
        public List<ProportionChartItem> ProportionChartItem
        {
            get { return proportionChartItem; }
            set { proportionChartItem = value; }
        }

        /// <summary>
        /// Gets the publish properties.
        /// </summary>
        /// <value>The publish properties.</value>
        public PublishProperties PublishProperties { get; set; }

        /// <summary>
        /// Details of RangeNavigator Items Specification in the Dashboard
        /// </summary>
        public List<RangeNavigatorItem> RangeNavigatorItem
        {
            get { return rangeNavigatorItem; }
            set { rangeNavigatorItem = value; }
        }

        /// <summary>
        /// Details of RangeSlider Items Specification in the Dashboard
        /// </summary>
        public List<RangeSliderItem> RangeSliderItem
        {
            get { return rangeSliderItem; }
            set { rangeSliderItem = value; }
        }


        /// <summary>
        /// Gets AutoRefreshSetting.
        /// </summary>
        public AutoRefreshSetting RefreshSetting { get; set; }

        /// <summary>
        /// Gets or sets the row count(Will be displayed if @IsWidget = true).
        /// </summary>
        /// <value>The row count.</value>
        [XmlAttribute]
        public int RowCount { get; set; }

        /// <summary>
        /// Gets or sets the slider values.
        /// </summary>
        /// <value>The slider values.</value>
        public List<CanvasSettings> SliderValues
        {
            get { return sliderValues; }
            set { sliderValues = value; }
        }


        /// <summary>
        /// Gets or sets the dashboard item header settings.
        /// </summary>
        /// <value>The settings.</value>
        public DashboardItemHeaderSettings TitleProperties { get; set; }

        /// <summary>
        /// Details of TreeMap Items Specification in the Dashboard
        /// </summary>
        public List<TreeMapItem> TreeMapItem
        {
            get { return treeMapItem; }
            set { treeMapItem = value; }
        }

        /// <summary>
        /// Collection of <see cref="UserFilter" />
        /// </summary>
        /// <remarks>
        /// The dashboard filter uses to filter the data based on the current
        /// logged in users.
        /// </remarks>
        public List<UserFilter> UserFilters
        {
            get { return userFilters; }
            set { userFilters = value; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets Visual Style
        /// </summary>
        [XmlAttribute]
        public string VisualStyle { get; set; }

        #endregion


    }




    /// <summary>
    /// Specifies the Filter Item Structure.
    /// </summary>
    [XmlInclude(typeof(Widgets.ComboBox.FilterPanelComboBox))]
    [XmlInclude(typeof(Widgets.ComboBox.FilterPanelCheckBox))]
    [XmlInclude(typeof(Widgets.RangeControl.FilterPanelSlider))]
    [XmlInclude(typeof(Widgets.DatePicker.FilterPanelDatePicker))]
    [XmlInclude(typeof(Widgets.ListBox.FilterPanelListbox))]
    public class FilterItem : DashboardItem
    {
        /// <summary>
        /// Property to set whether the filter item is widget or advanced filter.
        /// </summary>
        public bool IsInFilterPanel { get; set; }


        /// <summary>
        /// Gets or sets limit own height.
        /// </summary>
        public int VisibleItemCount { get; set; }

        /// <summary>
        /// RelationalReport stays null unless assigned or present in the XML; Report's constructor,
        /// by contrast, always creates one.
        /// </summary>
        public RelationalReportSettings RelationalReport { get; set; }

    }

    /// <summary>
    /// Specifies the Filter Layout Structure.
    /// </summary>
    public class FilterLayout
    {
        #region Private Variables
        private List<Syncfusion.Dashboard.Base.Serialization.Dashboard.FilterItemSerializer> filterItems;
        #endregion

        #region Constructor

        /// <summary>
        /// FilterItems is non-null after construction, so callers and the serializer can add to it
        /// directly.
        /// </summary>
        public FilterLayout()
        {
            FilterItems = new List<Syncfusion.Dashboard.Base.Serialization.Dashboard.FilterItemSerializer>();
        }

        #endregion

        #region Public Variables

        public string FilterName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Written as an attribute; Guid.Empty when absent from the XML.
        /// </summary>
        [XmlAttribute]
        public Guid FilterId { get; set; }

        public List<Syncfusion.Dashboard.Base.Serialization.Dashboard.FilterItemSerializer> FilterItems
        {
            get { return filterItems; }
            set { filterItems = value; }
        }

        #endregion
    }


    /// <summary>
    /// Specifies the Report Structure.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// The constructor fills both properties, so a new Report, or one read from XML lacking
        /// either element, has non-null DashboardItem and RelationalReport.
        /// </summary>
        public Report()
        {
            // DashboardItem is the base type here; a subclass assigned to it is written with
            // xsi:type only if listed in DashboardItem's XmlInclude attributes.
            this.DashboardItem = new DashboardItem();
            RelationalReport = new Serialization.RelationalReportSettings();
        }

        public DashboardItem DashboardItem { get; set; }

        public RelationalReportSettings RelationalReport { get; set; }
    }


}
