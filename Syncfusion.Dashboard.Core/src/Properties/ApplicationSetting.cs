using System;

namespace Syncfusion.Dashboard.Core.Properties
{
    /// <summary>
    /// Application layout information
    /// </summary>
    public class ApplicationSetting
    {
        /// <summary>
        /// Dashboard save file name
        /// </summary>
        public static readonly string DashboardSaveFileName = "report.json";

        /// <summary>
        /// Dependency folder name to store the datasource and chart in publishing dashboard.
        /// </summary>
        public static readonly string DepenciesFolder = "Dependencies";

        /// <summary>
        /// Dashboard folder name to store dashboards in Dashboards.
        /// </summary>
        public static readonly string AlpanaDashboardFolder = "Dashboards";

        /// <summary>
        /// Datasource template folder name to store the datasource and chart in publishing dashboard.
        /// </summary>
        public static readonly string DatasourceTemplateName = "datasource";

        /// <summary>
        /// Widget template folder name to store the datasource and chart in publishing dashboard.
        /// </summary>
        public static readonly string WidgetTemplateName = "widget";

        /// <summary>
        /// Connection template folder name to store the datasource and chart in publishing dashboard.
        /// </summary>
        public static readonly string ConenctionTemplateName = "connection";

        /// <summary>
        /// Guid used for filter only container in resource widget.
        /// </summary>
        public static readonly Guid FilterOnlyContainerId = new Guid("9488a7ef-fceb-40d0-a723-8594e087e48b");

        /// <summary>
        /// Default format id to store the default data information.
        /// </summary>
        public static readonly string DefaultFormatId = "Defaultdata";
       
    }
}
