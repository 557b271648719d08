using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Encapsulation for Manual sort order type
    /// </summary>
    public class ManualSortOrder : SortingBase
    {
        /// <summary>
        /// Gets the sort order for the current instance
        /// </summary>
        /// <returns></returns>
        public override QueryOrder GetSortOrder()
        {
            // Manual order always reports ascending.
            return QueryOrder.Asc;
        }
    }
}
