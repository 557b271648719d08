namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// The intermediate database settings the dashboard server hands out.
    /// </summary>
    public class ApiIntermediateDBSettings
    {
        /// <summary>
        /// Gets or sets the connection string, encrypted with TokenCryptography.
        /// </summary>
        public string ConnectionString { get; set; }
    }
}
