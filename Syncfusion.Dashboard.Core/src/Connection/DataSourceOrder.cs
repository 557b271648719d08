namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the desired order of the result in <see cref="DataSources.DataSourceField"/> order.
    /// </summary>
    public class DataSourceOrder : SortingBase
    {
        /// <summary>
        /// Gets the corresponding <see cref="QueryOrder"/> value of the sorting.
        /// </summary>
        public override QueryOrder GetSortOrder()
        {
            // This order always reports ascending, and nothing here selects a descending result.
            return QueryOrder.Asc;
        }
    }
}
