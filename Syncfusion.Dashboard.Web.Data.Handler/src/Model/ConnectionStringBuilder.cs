namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// Describes an extraction: the source to read, the intermediate (target) database to write, and the row limit there.
    /// </summary>
    public class ConnectionStringBuilder
    {
        /// <summary>
        /// Gets or sets the parameters of the source and of the target.
        /// </summary>
        public ConnectionParametersInfo ConnectionParametersInfo { get; set; } = new ConnectionParametersInfo();

        /// <summary>
        /// Gets or sets the kind of the source.
        /// </summary>
        public ConnectionType SourceConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the kind of the intermediate database.
        /// </summary>
        public ConnectionType TargetConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the number of rows the tenant may keep in the intermediate database (0: no limit).
        /// </summary>
        public int TenantDbRowLimit { get; set; }

        /// <summary>
        /// Gets or sets the id of the client the extraction is made for.
        /// </summary>
        public string UniqueId { get; set; }
    }
}
