namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// The server ids of a published data source and of its refresh schedule.
    /// </summary>
    public class PublishedIdHolder
    {
        /// <summary>
        /// Gets or sets the published item id.
        /// </summary>
        public string PublishId { get; set; }

        /// <summary>
        /// Gets or sets the refresh schedule id.
        /// </summary>
        public string ScheduleId { get; set; }
    }
}
