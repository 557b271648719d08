namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the desired order of the result in alphabetic order.
    /// </summary>
    public class AlphabeticOrder : SortingBase
    {
        /// <summary>
        /// Gets or sets the desired order.
        /// </summary>
        public QueryOrder Order { get; set; }

        /// <summary>
        /// Gets the corresponding <see cref="QueryOrder"/> value according to <see cref="Order"/>.
        /// </summary>
        public override QueryOrder GetSortOrder()
        {
            // Order is returned as set, with no mapping.
            return this.Order;
        }
    }
}
