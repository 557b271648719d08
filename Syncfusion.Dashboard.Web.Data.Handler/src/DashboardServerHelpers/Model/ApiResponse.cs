namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// The result of a request: the data it returned.
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// Gets or sets the returned data.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the operation succeeded.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the request itself was answered.
        /// </summary>
        public bool ApiStatus { get; set; }

        /// <summary>
        /// Gets or sets the message for the user.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the status message.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the id of the published item.
        /// </summary>
        public string PublishedItemId { get; set; }

        /// <summary>
        /// Gets or sets the id of the item.
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Gets or sets the version of the item.
        /// </summary>
        public string Version { get; set; }
    }
}
