namespace Syncfusion.Dashboard.Service.Base.Cache
{
    using System;
    using Web.Data.Handler.DashboardServerHelpers.Model;

    /// <summary>
    /// Cache modal
    /// </summary>
    public class CacheModel
    {
        /// <summary>
        /// Gets or sets the Token
        /// </summary>
        /// <value>The Token</value>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the User Name
        /// </summary>
        /// <value>The User Name</value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the ExpiresIn
        /// </summary>
        /// <value>The ExpiresIn</value>
        public DateTime ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets the AzureBlobResponse
        /// </summary>
        /// <value>The AzureBlobResponse</value>
        public AzureBlobResponse AzureBlobResponse { get; set; }

        /// <summary>
        /// Gets or sets user Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the data item the designer cloned, and its parent
        /// </summary>
        public Syncfusion.Dashboard.Core.DashboardCoreHelpers.CloneItemInfo CloneItemInfo { get; set; }
    }
}
