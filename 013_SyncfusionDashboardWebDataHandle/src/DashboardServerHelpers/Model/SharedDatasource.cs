namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// A data source published on the dashboard server and shared with the user.
    /// </summary>
    public class SharedDatasource
    {
        /// <summary>
        /// Gets or sets the item id of the data source.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the display name of the user who created it.
        /// </summary>
        public string CreatedUserName { get; set; }

        /// <summary>
        /// Gets or sets when it was last updated.
        /// </summary>
        public string UpdatedDate { get; set; }
    }
}
