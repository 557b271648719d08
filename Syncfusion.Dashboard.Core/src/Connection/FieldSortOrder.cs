using System.Runtime.Serialization.Json;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Defines can sort the fields
    /// </summary>
    public class FieldSortOrder : SortingBase
    {
        /// <summary>
        /// Ascending or Descending
        /// </summary>
        public QueryOrder Order { get; set; }

        /// <summary>
        /// Field identifiers
        /// </summary>
        public InnerColumnInfo FieldInfo { get; set; }

        ///<inheritdoc/>
        public override QueryOrder GetSortOrder()
        {
            // The sort direction comes only from Order; FieldInfo plays no part in it.
            return Order;
        }
    }
}
