// Stand-in: the reply types of the dashboard server stand-in (ServerRequestHandler.cs): the server's item kinds, a
// category, and a data source linked with a dashboard.
namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System;

    /// <summary>
    /// The kinds of item the dashboard server keeps; a category is a folder.
    /// </summary>
    public enum ItemType
    {
        Folder,
        Dashboard,
        Datasource,
        Schedule
    }

    /// <summary>
    /// A category of the dashboard server.
    /// </summary>
    public class CategoryResponse
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public ItemType ItemType { get; set; }
    }

    /// <summary>
    /// A published data source a dashboard is linked with.
    /// </summary>
    public class DashboardSharedDataSource
    {
        public string DataSourceName { get; set; }

        public string DataSourcePath { get; set; }

        public bool CanWrite { get; set; }
    }
}
