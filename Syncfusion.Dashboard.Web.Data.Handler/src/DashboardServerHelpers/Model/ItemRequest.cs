namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A request about an item: a data source to publish, or a server callback carrying an encrypted payload.
    /// </summary>
    public class ItemRequest
    {
        /// <summary>
        /// Gets or sets the encrypted payload of a server callback.
        /// </summary>
        public string EncryptedString { get; set; }

        /// <summary>
        /// Gets or sets the ids of the OAuth accounts the request is about.
        /// </summary>
        public List<string> AccountIds { get; set; }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the item description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the published data source the request is about.
        /// </summary>
        public Guid DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the published data sources the request is about.
        /// </summary>
        public List<string> DatasourceIds { get; set; }

        /// <summary>
        /// Gets or sets the item file.
        /// </summary>
        public byte[] ItemContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item is saved as a draft.
        /// </summary>
        public bool IsDraft { get; set; }
    }
}
