namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// The analytics account and property whose properties or views are listed.
    /// </summary>
    public class AnalyticsAccountSettings
    {
        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        public string accountId { get; set; }

        /// <summary>
        /// Gets or sets the property id.
        /// </summary>
        public string propertyId { get; set; }

        /// <summary>
        /// Gets or sets the OAuth provider of the analytics account.
        /// </summary>
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets the id of the stored OAuth account.
        /// </summary>
        public string ServiceId { get; set; }
    }
}
