namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Class QueryResultColumn.
    /// </summary>
    public class QueryResultColumn
    {
        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the field id.
        /// </summary>
        /// <value>The field id.</value>
        public string FieldId { get; set; }


		/// <summary>
		/// Simplified data type of the column's values.
		/// </summary>
		public SimplifiedDataType DataType { get; set; }
    }
}
