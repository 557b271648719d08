namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// An item the dashboard server lists, with who made and changed it and what the user may do with it.
    /// </summary>
    public class ItemResponse
    {
        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the item description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the id of the user who created it.
        /// </summary>
        public string CreatedById { get; set; }

        /// <summary>
        /// Gets or sets the display name of the user who created it.
        /// </summary>
        public string CreatedByDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the id of the user who changed it last.
        /// </summary>
        public string ModifiedById { get; set; }

        /// <summary>
        /// Gets or sets the full name of the user who changed it last.
        /// </summary>
        public string ModifiedByFullName { get; set; }

        /// <summary>
        /// Gets or sets when it was created.
        /// </summary>
        public string ItemCreatedDate { get; set; }

        /// <summary>
        /// Gets or sets when it was changed last.
        /// </summary>
        public string ItemModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may change it.
        /// </summary>
        public bool CanWrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may schedule it.
        /// </summary>
        public bool CanSchedule { get; set; }
    }
}
