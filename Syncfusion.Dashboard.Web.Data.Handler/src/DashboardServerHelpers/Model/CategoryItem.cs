namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A category (folder) or dashboard of the server, as the designer lists it.
    /// </summary>
    public class CategoryItem
    {
        /// <summary>
        /// Gets or sets whether it is a folder or a file.
        /// </summary>
        public CategoryItemType Type { get; set; }

        /// <summary>
        /// Gets or sets the items inside.
        /// </summary>
        public List<CategoryItem> Files { get; set; }

        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The kind of a listed item.
    /// </summary>
    public enum CategoryItemType
    {
        Folder,
        File
    }
}
