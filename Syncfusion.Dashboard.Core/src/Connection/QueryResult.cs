using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Class QueryResult.
    /// </summary>
    public class QueryResult
    {
        #region data

        /// <summary>
        /// Gets the total count of rows available.
        /// </summary>
        /// <value>The total.</value>
        public long TotalRowCount => this.Data?.TotalRowCount ?? 0;

        /// <summary>
        /// Gets the count of rows retrieved.
        /// </summary>
        /// <value>The count.</value>
        public long RowCount => this.Data?.Rows.LongCount() ?? 0;

        #endregion

        #region row paging
        
       /// <summary>
        /// Gets or sets the first rows record position. It is not used for server row paging.
        /// </summary>
        /// <value>The first rows record number.</value>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the number of rows per page. It is the maximum count of rows retrieved. It is not used for server row paging.
        /// </summary>
        /// <value>The number of rows per page.</value>
        public int Limit { get; set; }

        #endregion

        #region table

        /// <summary>
        /// Gets or sets the table data.
        /// </summary>
        /// <value>The table.</value>
        public QueryResultTable Data { get; set; }
                
        /// <summary>
        /// Stores the SQL-Query string generated for the underlying database
        /// </summary>
        /// <value>The Query string of select statement.</value>
        public string queryString { get; set; }
        #endregion
    }
}
