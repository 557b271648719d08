namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// An entry of the server's activity log: what was done to which item.
    /// </summary>
    public class ActivityLog
    {
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Gets or sets the item type.
        /// </summary>
        public string ItemType { get; set; }

        /// <summary>
        /// Gets or sets the item sub type.
        /// </summary>
        public string ItemSubType { get; set; }
    }
}
