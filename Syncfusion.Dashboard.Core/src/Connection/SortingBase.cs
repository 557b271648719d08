namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the sort order of the fact query field.
    /// </summary>
    public abstract class SortingBase
    {
        /// <summary>
        /// Gets the corresponding <see cref="QueryOrder"/> value of the sorting.
        /// </summary>
        public abstract QueryOrder GetSortOrder();
    }
}
