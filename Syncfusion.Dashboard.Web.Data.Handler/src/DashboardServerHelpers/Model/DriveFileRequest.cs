namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// A request to list or download the files of a cloud drive.
    /// </summary>
    public class DriveFileRequest
    {
        /// <summary>
        /// Gets or sets the folder to list; empty lists the root.
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// Gets or sets the token of the next page of a listing.
        /// </summary>
        public string PageToken { get; set; }

        /// <summary>
        /// Gets or sets the file to download.
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets the SharePoint site.
        /// </summary>
        public string SiteId { get; set; }

        /// <summary>
        /// Gets or sets the OAuth provider of the drive.
        /// </summary>
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets the drive service.
        /// </summary>
        public string Service { get; set; }

        /// <summary>
        /// Gets or sets the id of the stored OAuth account.
        /// </summary>
        public string ServiceId { get; set; }
    }
}
