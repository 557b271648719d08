namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// The Azure blob storage settings the dashboard server hands out; when present, design-time files are kept there.
    /// </summary>
    public class AzureBlobResponse
    {
        /// <summary>
        /// Gets or sets the storage account connection string.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the blob container name.
        /// </summary>
        public string AzureBlobStorageContainerName { get; set; }

        /// <summary>
        /// Gets or sets the base uri of the blob storage.
        /// </summary>
        public string AzureBlobStorageUri { get; set; }
    }
}
