using System;

namespace Syncfusion.Dashboard.Service
{
    /// <summary>
    /// Contains dashboard related constant definitions
    /// </summary>
    public static class DashboardConstants
    {
        #region Values
        /// <summary>
        /// Description of the report
        /// </summary>
        public const string Desc = "Desc";
        /// <summary>
        /// Tab information of the report
        /// </summary>
        public const string TabInformation = "TabInformation";
        /// <summary>
        /// Report is authentication required or not field name
        /// </summary>
        public const string AuthRequired = "RequireAuthentication";
        /// <summary>
        /// Image report part string
        /// </summary>
        public const string IMAGE = "IMAGE";
        /// <summary>
        /// Csv report part string
        /// </summary>
        public const string CSV = "CSV";
        /// <summary>
        /// Load report string
        /// </summary>
        public const string LoadGauge = "LoadGauge";
        /// <summary>
        /// Load map report string
        /// </summary>
        public const string LoadBubbleMap = "LoadBubbleMap";
        /// <summary>
        /// Load chorplethrealmap string
        /// </summary>
        public const string LoadChoroplethMap = "LoadChoroplethMap";
        /// <summary>
        /// Load Navigator string
        /// </summary>
        public const string LoadNavi = "LoadNavi";
        /// <summary>
        /// Load Tree Map string
        /// </summary>
        public const string LoadTreeMap = "LoadTreeMap";
        /// <summary>
        /// Load Filter ComboBox String
        /// </summary>
        public const string LoadFilterComboBox = "LoadFilterComboBox";
        /// <summary>
        /// Load Datepicker control
        /// </summary>
        public const string LoadDatePicker = "LoadDatePicker";
        /// <summary>
        /// Title of the report part
        /// </summary>
        public const string Title = "Title";
        /// <summary>
        /// Load drill report string
        /// </summary>
        public const string LoadDrillChart = "LoadDrillChart";
        /// <summary>
        /// Load Comparison report string
        /// </summary>
        public const string LoadComparisonChart = "LoadComparisonChart";
        /// <summary>
        /// Load chart report string
        /// </summary>
        public const string LoadChart = "LoadChart";
        /// <summary>
        /// Load Pivot report string
        /// </summary>
        public const string LoadPivotGrid = "LoadPivotGrid";
        /// <summary>
        /// Load grid report string
        /// </summary>
        public const string LoadGrid = "LoadGrid";
        /// <summary>
        /// Load card report string
        /// </summary>
        public const string LoadCard = "LoadCard";
        /// <summary>
        /// Load slider report string
        /// </summary>
        public const string LoadSlider = "LoadSlider";
        /// <summary>
        /// Load ListBox report string
        /// </summary>
        public const string LoadListBox = "LoadListBox";
        /// <summary>
        /// Load CheckBox report string
        /// </summary>
        public const string LoadCheckBox = "LoadCheckBox";
        /// <summary>
        /// Description parameters
        /// </summary>
        public const string DescriptionParams = "DescriptionParams";
        /// <summary>
        /// Param columns (Upped Query)
        /// </summary>
        public const string ParamColumns = "ParamColumns";
        /// <summary>
        /// Title parameters
        /// </summary>
        public const string TitleParams = "TitleParams";
        /// <summary>
        /// Cascade relation of two control existing in the dashboard.
        /// </summary>
        public const string ControlRelation = "ControlRelation";
        /// <summary>
        /// Fixed Zone Background of dashboard 
        /// </summary>
        public const String FzoneBackGround = "FzoneBackGround";
        /// <summary>
        /// Row count of dashboard 
        /// </summary>
        public const String RowCount = "RowCount";
        /// <summary>
        /// Column count of dashboard 
        /// </summary>
        public const String ColumnCount = "ColumnCount";
        /// <summary>
        /// ANd string field 
        /// </summary>
        public const string AndString = " AND ";
        /// <summary>
        /// OR string field 
        /// </summary>
        public const string ORString = " OR ";
        /// <summary>
        /// All value Field 
        /// </summary>
        public const string All = "All";
        /// <summary>
        /// Null value Field 
        /// </summary>
        public const string Null = "(Null)";
        /// <summary>
        /// Is Null value Field 
        /// </summary>
        public const string IsNull = "Is Null";
        /// <summary>
        /// Is Not Null value Field 
        /// </summary>
        public const string IsNotNull = "Is Not Null";
        /// <summary>
        /// Empty string field 
        /// </summary>
        public const string Empty = "(Blanks)";
        /// <summary>
        /// UnSelect ALL string field 
        /// </summary>
        public const String UnSelectAll = "(UnSelectAll)";

        /// <summary>
        /// Primary axis value for comparison chart
        /// </summary>
        public const string PrimaryAxis = "PrimaryAxis";

        /// <summary>
        /// Secondary axis value for comparison chart
        /// </summary>
        public const string SecondaryAxis = "SecondaryAxis";
        #endregion

        #region Localization Resource Files
        /// <summary>
        /// Resource String for Dashboard
        /// </summary>
        public const string ResourceStrings = "Resources";
        #endregion

        #region Package Constants
        /// <summary>
        /// Report Settings Extraction Folder
        /// </summary>
        public const string OnlineDashboardExtraction = "OnlineDashboards";
        /// <summary>
        /// Dashboard Service Folder
        /// </summary>
        public const string DashboardServicePath = "DashboardService";
        /// <summary>
        /// Organization name
        /// </summary>
        public const string OrganizationName = "Syncfusion";
        /// <summary>
        /// Relative folder name with a trailing backslash, so callers can append a file name
        /// directly; the separator is Windows-style.
        /// </summary>
        public const string TempDir = "Temp\\";
        /// <summary>
        /// Folder name with a trailing backslash; the embedded space and mixed casing are part of
        /// the path and must match the folder on disk exactly.
        /// </summary>
        public const string ResourceDir = "Resource XMl files\\";

        /// <summary>
        /// An empty string kept as a named constant; it has the same value as string.Empty.
        /// </summary>
        public const string EmptyString = "";

        /// <summary>
        /// Package report file name
        /// </summary>
        public const string PackageReportFile = "Dashboard.xml";
        /// <summary>
        /// Package data source file name
        /// </summary>
        public const string PackageDataSourceFile = "DataSources.xml";
        /// <summary>
        /// Package settings file name
        /// </summary>
        public const string PackageSettingsFile = "Settings.xml";
        /// <summary>
        /// Filters folder name
        /// </summary>
        public const string FiltersFolder = "Filters";
        /// <summary>
        /// Dashboards folder name
        /// </summary>
        public const string DashboardsFolder = "Dashboards";
        /// <summary>
        /// DataSources folder name
        /// </summary>
        public const string DataSourcesFolder = "DataSources";
        /// <summary>
        /// Widget folder name
        /// </summary>
        public const string WidgetsFolder = "Widgets";
        /// <summary>
        /// Preview folder name
        /// </summary>
        public const string PreviewFolder = "Preview";
        /// <summary>
        /// Package extension
        /// </summary>
        public const string PackageExtn = ".SYDX";
        /// <summary>
        /// Widget extension
        /// </summary>
        public const string WidgetExtn = ".SYDW";

        /// <summary>
        /// Dashboard extension
        /// </summary>
        public const string DashboardExtn = "SYDX";

        /// <summary>
        /// Dashboard extraction path
        /// </summary>
        public const string DashboardExtractionPath = "Dashboards";
        #endregion

        #region client side strings
        /// <summary>
        /// Client-side action and key names are matched as exact, case-sensitive strings against
        /// the browser script, so renaming one breaks that exchange.
        /// </summary>
        public const string LoadLayout = "LoadLayout";
        /// <summary>
        /// The value is "Initialize", which differs from the constant's name; callers must send the
        /// value, not the name.
        /// </summary>
        public const string InitializeDashboard = "Initialize";
        /// <summary>
        /// Include and Exclude name the two filter modes, and a filter uses exactly one of them.
        /// </summary>
        public const string IncludeFilter = "Include";
        public const string ExcludeFilter = "Exclude";
        public const string Description = "Description";
        /// <summary>
        /// Spacing is inconsistent here, but only the string value matters to callers.
        /// </summary>
        public const string Culture="Culture";
        public const string Layout = "Layout";
        public const string LayoutInformation = "LayoutInformation";
        public const string FilterLayoutInformation = "FilterLayoutInformation";
        public const string Background = "Background";
        public const string BackgroundImageOpacity = "BackgroundImageOpacity";
        public const string HasFZone = "HasFZone";
        public const string HasFilterPanel = "HasFilterPanel";
        public const string FilterPanel = "FilterPanel";
        /// <summary>
        /// Key that carries the version a dashboard was loaded with.
        /// </summary>
        public const string LoadedVersion = "LoadedVersion";
        #endregion

        #region Widget id constant
        /// <summary>
        /// Widget id prefixes are joined to a suffix to form element ids, so each must stay unique
        /// and end with an underscore.
        /// </summary>
        public const string CheckBoxLower = "checkBox_";
        public const string ListBoxLower = "listBox_";
        public const string RangeSliderLower = "rangeSlider_";
        public const string CardLower = "card_";
        public const string GridLower = "grid_";
        public const string PivotgridLower = "pivotgrid_";
        /// <summary>
        /// "chart_" is a prefix of no other entry here, yet a test like StartsWith on "chart" alone
        /// would also match "chart_" ids only; keep prefixes distinct.
        /// </summary>
        public const string ChartLower = "chart_";
        public const string ComparisonChartLower = "comparisonChart_";
        public const string GaugeLower = "gauge_";
        public const string BubbleMapLower = "bubbleMap_";
        public const string ChoroplethMapLower = "choroplethMap_";
        public const string NaviLower = "navi_";
        public const string TreemapLower = "treeMap_";
        public const string FilterComboBoxLower = "filterComboBox_";
        public const string DatePickerLower = "datePicker_";
        public const string LabelLower = "label_";
        /// <summary>
        /// This prefix starts with a capital letter, unlike its neighbours, so comparisons that are
        /// case-sensitive must use it exactly as written.
        /// </summary>
        public const string ImageLower = "Image_";
        /// <summary>
        /// Drill-chart action names sit in this region even though they are not id prefixes.
        /// </summary>
        public const string GetInnerLevelDrillChart = "GetInnerLevelDrillChart";
        public const string GetParentDrillChart = "GetParentDrillChart";
        #endregion

        /// <summary>
        /// Response and data keys shared with the client; Position is lower case while the others
        /// are Pascal case, and each must be used exactly as written.
        /// </summary>
        public const string Error = "Error";
        public const string ConfigInfo = "ConfigInfo";
        public const string DynamicData = "DynamicData";
        public const string NotConfigured = "NotConfigured";
        public const string Position = "position";
        public const string Data="Data";
        public const string WidgetCultures="WidgetCultures";

        /// <summary>
        /// Determines whether the dashboard is Widget or not
        /// </summary>
        public const string IsWidget = "IsWidget";
        /// <summary>
        /// Refresh settings of widgets
        /// </summary>
        public const string RefreshSettings = "RefreshSettings";
        /// <summary>
        /// Comment settings
        /// </summary>
        public const string CommentSettings="EnableComment";


        /// <summary>
        /// File name of Resource file
        /// </summary>
        public const string ResourceFileName = "Resources.";
        /// <summary>
        /// Resource File For Viewer
        /// </summary>
        public const string ViewerResource = "viewer";
        /// <summary>
        /// Resource File For Service
        /// </summary>
        public const string ServiceResource = "service";
        /// <summary>
        /// Xml extension
        /// </summary>
        public const string XMLextension = ".xml";
        /// <summary>
        /// Html extension
        /// </summary>
        public const string HTMLextension = ".html";

        /// <summary>
        /// XML attribute name, in lower case as used in the resource files.
        /// </summary>
        public const string TypeTag = "type";
        /// <summary>
        /// Name tag
        /// </summary>
        public const string NameTag = "name";
        /// <summary>
        /// Culture used when no other culture is given; it also names the default localization
        /// resources.
        /// </summary>
        public const string DefaultCultureCode = "en-US";
        /// <summary>
        /// Relative folder with a trailing backslash so a culture file name can be appended
        /// directly.
        /// </summary>
        public const string LocalizationDir = "Localization\\";
        /// <summary>
        /// Select All value Field 
        /// </summary>
        public const string SelectAll = "(Select All)";
        #region user settings
        /// <summary>
        /// Key name for user settings; the string matches the file name of PackageSettingsFile
        /// without its ".xml".
        /// </summary>
        public const string Settings = "Settings";
        #endregion
        #region Cache keys

        /// <summary>
        /// Parameter cache key
        /// </summary>
        public const string DashboardParameter = "DashboardParameter";
        /// <summary>
        /// Design time cache key
        /// </summary>
        public const string DesignTimeCache = "DesignTimeCache";

        #endregion

        /// <summary>
        /// Base names for temporary files; JsonFileExtension has no leading dot, so callers add the
        /// "." themselves, for example "dashboard" + "." + "json" gives "dashboard.json".
        /// </summary>
        public const string TempDashboardFileName = "dashboard";
        public const string TempWidgetFileName = "widgetdata";
        public const string TempFilterFileName = "filterdata";
        public const string TempScriptRuntimeErrorFileName = "runtimescripterrors";
        public const string JsonFileExtension = "json";
        public const string TempInitialFilterFileName = "initialfilterdata";
        public const string PublishedIdDetails = "publishediddetails";
        public const string OAuthUserDetailFileName = "oauthdetails";
        public const string webdataSourceConnections = "sourcewebconnections";

        /// <summary>
        /// Full file name with its extension, unlike the temporary base names above.
        /// </summary>
        public const string GASettingsV3FileName = "GASettingsV3.xml";

        /// <summary>
        /// Cache key name; RunTimeScriptErrorFolder has the same text as Error, "Error", but the
        /// two serve different purposes.
        /// </summary>
        public const string FilesCache = "files";
        public const string RunTimeScriptErrorFolder = "Error";

        #region Dashboard process status
        /// <summary>
        /// deleteFailed string
        /// </summary>
        public const string deleteFailed = "Delete Failed";
        /// <summary>
        /// updateFailed string
        /// </summary>
        public const string updateFailed = "Update Failed";
        /// <summary>
        /// readFailed string
        /// </summary>
        public const string readFailed = "Read Failed";
        /// <summary>
        /// Status text string
        /// </summary>
        public const string reasonText = "Reason";
        /// <summary>
        /// dashboardDesigner string
        /// </summary>
        public const string dashboardDesigner = "DashboardDesigner";
        #endregion
        /// <summary>
        /// Temp folder name
        /// </summary>
        public const string tempFolder = "temp";
    }
}
