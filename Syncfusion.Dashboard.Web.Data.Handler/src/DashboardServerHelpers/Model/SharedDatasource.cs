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

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the id of the user who created it.
        /// </summary>
        public string CreatedUserId { get; set; }

        /// <summary>
        /// Gets or sets when it was created.
        /// </summary>
        public string CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the user who updated it last.
        /// </summary>
        public string UpdatedUserName { get; set; }

        /// <summary>
        /// Gets or sets the id of the user who updated it last.
        /// </summary>
        public string UpdatedUserId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may change it.
        /// </summary>
        public bool CanEdit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may schedule its refresh.
        /// </summary>
        public bool CanSchedule { get; set; }

        /// <summary>
        /// Gets or sets its path on the server.
        /// </summary>
        public string Path { get; set; }
    }
}
