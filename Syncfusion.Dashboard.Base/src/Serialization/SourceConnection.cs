namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Defines the <see cref="SourceConnection" />
    /// </summary>
    public class SourceConnection
    {
        /// <summary>
        /// Gets or sets the File
        /// </summary>
        public Filetypes File { get; set; }

        /// <summary>
        /// Gets or sets the WebConnectParameters
        /// </summary>
        public WebConnectParameters WebConnectParameters { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionParameters
        /// </summary>
        public ConnectionPrametersForExtraction ConnectionParameters { get; set; }

        /// <summary>
        /// Gets or sets the ProviderType
        /// </summary>
        public ProviderType ProviderType { get; set; }

        /// <summary>
        /// Gets or sets the SalesForceConnectParameters
        /// </summary>
        public SalesForceConnectParameters SalesForceConnectParameters { get; set; }

        /// <summary>
        /// Provides all the properties related to MongoDB Connection.
        /// </summary>
        public MongoDBConnectParameters MongoDBConnectionParameters { get; set; }
    }
}
