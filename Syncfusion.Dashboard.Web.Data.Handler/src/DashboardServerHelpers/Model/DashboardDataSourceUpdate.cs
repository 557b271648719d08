namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The published data sources a dashboard uses, sent to link them with it.
    /// </summary>
    public class DashboardDataSourceUpdate
    {
        /// <summary>
        /// Gets or sets the dashboard id.
        /// </summary>
        public string DashboardId { get; set; }

        /// <summary>
        /// Gets or sets the data sources of the dashboard.
        /// </summary>
        public List<DataSourceMappingInfo> DataSourceDetails { get; set; } = new List<DataSourceMappingInfo>();
    }

    /// <summary>
    /// A published data source of a dashboard.
    /// </summary>
    public class DataSourceMappingInfo
    {
        /// <summary>
        /// Gets or sets the published data source id.
        /// </summary>
        public string DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the data source name.
        /// </summary>
        public string Name { get; set; }
    }
}
