namespace Syncfusion.Dashboard.Web.Serialization
{
    /// <summary>
    /// Holds all the directory names that is used to save files.
    /// </summary>
    public static class FileAndDirectoryConstants
    {
        /// <summary>
        /// Temp save for storing temporary files in file system.
        /// </summary>
        public const string TempSaveFolder = "TempSave";

        /// <summary>
        /// Temp datasource for storing temporary datasource xml in file system.
        /// </summary>
        public const string TempDatasourceFolder = "DataSources";

        /// <summary>
        /// Xml extension for saving temporary document xml.
        /// </summary>
        public const string XmlExtension = "xml";

        /// <summary>
        /// Temp document for storing temporary widget data in file system.
        /// </summary>
        public const string TempDashboardFolder = "Dashboards";

        /// <summary>
        /// Temp widget for storing temporary widget data in file system.
        /// </summary>
        public const string TempWidgetFolder = "Widgets";

        /// <summary>
        /// Settings directory for storing the xml settings.
        /// </summary>
        public const string SettingsFile = "Settings";

        /// <summary>
        /// DashboardParameter directory for saving the queryparameter values embedded in reoprt viewer URL.
        /// </summary>
        public const string DashboardParameter = "DashboardParameter";

        /// <summary>
        /// Upper-case like the design time directory names rather than the mixed-case temporary
        /// folder names.
        /// </summary>
        public const string Filters = "FILTERS";

        /// <summary>We are Access app data folder
        /// </summary>
        public const string AppData = "App_Data";

        /// <summary>
        /// Design time root folder that holds the upper-case directories below.
        /// </summary>
        internal const string DesignTimeCache = "DesignTimeCache";

        /// <summary>
        /// Design time root datasource directory to store the datasource json file.
        /// </summary>
        internal const string DatasourceDirectory = "DATASOURCES";

        /// <summary>
        /// Design time widgets root directory to store the widgets json file.
        /// </summary>
        internal const string WidgetsDirectory = "WIDGETS";

        /// <summary>
        /// Design time root dashboards directory to store the dashboard json file.
        /// </summary>
        internal const string DashboardDirectory = "DASHBOARDS";
        /// <summary>
        /// Upper-case like the other design time directory names, while DashboardParameter is the
        /// mixed-case temporary folder name.
        /// </summary>
        internal const string DashboardParameterDirectory = "DASHBOARDPARAMETER";
        internal const string SettingsDirectory = "SETTINGS";

        /// <summary>
        /// Design time root dashboards directory to store the dashboard json file.
        /// </summary>
        internal const string Dashboard = "DASHBOARD";

        /// <summary>
        /// Combines SettingsFile with XmlExtension and a dot, so changing either of those leaves
        /// this name out of step.
        /// </summary>
        public const string SettingswithExtension = "Settings.xml";
        /// <summary>
        /// The leading backslash lets this be appended straight onto a directory path without a
        /// separator, so it suits Windows-style paths only.
        /// </summary>
        public const string DataSourceJson = "\\dashboard.json";
        /// <summary>
        /// Appended the same way as DataSourceJson, so the leading backslash must stay unless every
        /// join is changed.
        /// </summary>
        public const string WidgetJson = "\\widgetdata.json";
    }
}
