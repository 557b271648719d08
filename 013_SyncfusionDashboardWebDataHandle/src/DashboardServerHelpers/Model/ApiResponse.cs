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
    }
}
