using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents an individual data table or collection returned by a data source.
    /// </summary>
    #region Code

    public class QueryResultTable
    {
        #region Fields

        /// <summary>
        /// Columns is only exposed read-only, so columns change only through the methods here. Rows
        /// is exposed as the live list.
        /// </summary>
        private readonly List<QueryResultColumn> columns;
        private readonly List<QueryResultRow> rows;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a <see cref="QueryResultTable"/> with the given id.
        /// </summary>
        /// <param name="id">The id for this data table.</param>
        public QueryResultTable(string id)
        {
            this.columns = new List<QueryResultColumn>();
            this.rows = new List<QueryResultRow>();
            this.TableName = id;
        }

        /// <summary>
        /// Constructs a <see cref="QueryResultTable"/>.
        /// </summary>
        public QueryResultTable()
            : this(string.Empty)
        {

        }
        /// <summary>
        /// Constructs a <see cref="QueryResultTable"/> with the same schema information as the given queryResultTable.
        /// </summary>
        /// <param name="template">The <see cref="QueryResultTable"/> used as a template for schema.</param>
        public QueryResultTable(QueryResultTable template)
            : this(template?.TableName ?? string.Empty)
        {
            if (template != null)
            {
                foreach (var column in template.Columns)
                {
                    // This goes through AddColumn, so names that differ only in case collapse into
                    // one. Rows, TotalRowCount and HasMoreRecords are not copied.
                    this.AddColumn(column.ColumnName, column.DataType, column.FieldId);
                }
                
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the total row count.
        /// </summary>
        public long TotalRowCount { get; set; }
        /// <summary>
        /// Gets the collection of columns in this data table.
        /// </summary>
        /// <value>The collection of columns in this data table.</value>
        public IReadOnlyList<QueryResultColumn> Columns => this.columns.AsReadOnly();

        /// <summary>
        /// Gets the collection of rows in this data table.
        /// </summary>
        /// <value>The collection of rows in this data table.</value>
        public IList<QueryResultRow> Rows => this.rows;

        /// <summary>
        /// Gets or sets the table name of this data table.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets whether the current records count >= limit in this data table.
        /// </summary>
        public bool HasMoreRecords { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new column to the data table.
        /// </summary>
        /// <param name="columnName">The column name to add.</param>
        /// <param name="type">The simple type of the column.</param>
        /// <param name="fieldId">The field id of the datasource field</param>
        /// <returns>true if the column was added, false if the column already exists.</returns>
        public bool AddColumn(string columnName, SimplifiedDataType type = SimplifiedDataType.String, string fieldId = null)
        {
            // Column names are unique case-insensitively. A second null name is also rejected.
            if (!this.columns.Any(c => c.ColumnName?.ToUpperInvariant() == columnName?.ToUpperInvariant()))
            {
                this.columns.Add(new QueryResultColumn
                {
                    ColumnName = columnName,
                    DataType = type,
                    FieldId = fieldId
                });
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes a column from this table.
        /// <remarks> Method does nothing if the given column name was not found. </remarks>
        /// </summary>
        /// <param name="id">The name of the column to remove.</param>
        /// <returns>true if the column was removed, false if it was not.</returns>
        public bool RemoveColumn(string id)
        {
            int originalColumnsLength = this.columns.Count;
            // Every column matching case-insensitively is removed. Existing row arrays are not
            // shifted, so their positions no longer follow the new column order.
            this.columns.RemoveAll(c => c.ColumnName?.ToUpperInvariant() == id?.ToUpperInvariant());
            return originalColumnsLength > this.columns.Count;
        }

        /// <summary>
        /// Removes a column from this table by index value.
        /// <remarks> Method does nothing if the given index is less than zero or greater than the Columns.Count property. </remarks>
        /// </summary>
        /// <param name="index">The index of the column to remove.</param>
        /// <returns>true if the column was removed, false if it was not.</returns>
        public bool RemoveColumn(int index)
        {
            if (this.columns.Count > index && index >= 0)
            {
                // Row value arrays keep their old length and order after the column is removed.
                this.columns.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the column collection contains a column with the specified name.
        /// </summary>
        /// <param name="columnName">A string that specifies the name of the column with the QueryResultTable.</param>
        /// <returns>true if the collection contains a column with the specified name; otherwise, false.</returns>
        public bool ContainsColumn(string columnName) => this.columns.Any(c => c.ColumnName?.ToUpperInvariant() == columnName?.ToUpperInvariant());


        /// <summary>
        ///  Adds a <see cref="QueryResultRow"/> to the <see cref="Rows"/> collection.
        /// </summary>
        /// <param name="row">The values of the <see cref="QueryResultColumn"/>-objects that represent the elements in the row.</param>
        public void AddRow(params object[] row) => this.rows.Add(new QueryResultRow(this, row));

        /// <summary>
        /// Fecthes the column from the data source field Id.
        /// </summary>
        /// <param name="dataSourceFieldId">The data source field id.</param>
        /// <returns>The column if found, null otherwise.</returns>
        public QueryResultColumn GetColumnFromDataSourceFieldId(string dataSourceFieldId)
        {
            // FieldId is compared exactly and is case-sensitive. A null id returns the first
            // column with a null FieldId.
            return this.columns.FirstOrDefault(c => c.FieldId == dataSourceFieldId);
        }

        /// <summary>
        /// Fecthes the column index from the data source field Id.
        /// </summary>
        /// <param name="dataSourceFieldId">The data source field id.</param>
        /// <returns>The column index if an <see cref="QueryResultColumn"/> whose <see cref="QueryResultColumn.FieldId"/> is same as <paramref name="dataSourceFieldId"/> is found, returns -1 otherwise.</returns>
        public int GetColumnIndexFromDataSourceFieldId(string dataSourceFieldId)
        {
            // When nothing matches, IndexOf(null) gives -1, because the list never holds null
            // entries.
            return this.columns.IndexOf(this.columns.FirstOrDefault(c => c.FieldId == dataSourceFieldId));
        }

        /// <summary>
        /// Returns a limited resultTable based on the desiredLimit.
        /// </summary>
        /// <param name="desiredLimit">The desired Limit</param>
        /// <returns>The limited resultTable</returns>
        public QueryResultTable GetLimitedTable(int desiredLimit)
        {
            // A limit of 0 or int.MaxValue means no limit. This returns the same instance, not a
            // copy, so later changes affect the caller's table.
            if (desiredLimit == 0 || desiredLimit == int.MaxValue || desiredLimit >= this.rows.Count)
            {
                return this;
            }

            // The copy takes its schema and name from this table but starts with TotalRowCount 0
            // and HasMoreRecords false.
            var limitedResultTable = new QueryResultTable(this);
            // The new rows reuse the source rows' value arrays through ItemArray, so an in-place
            // write shows in both tables until an array is grown.
            limitedResultTable.rows.AddRange(this.rows.Take(desiredLimit).Select(r => new QueryResultRow(limitedResultTable, r.ItemArray())));

            return limitedResultTable;
        }

        /// <summary>
        /// Generate the Clone of existing queryresulttable(empty rows).
        /// </summary>
        /// <param name="resultTable">query result table.</param>
        /// <returns>Returns the clone.</returns>
        public QueryResultTable Clone(QueryResultTable resultTable,string fieldId=null)
        {
            // The result has an empty TableName and is built only from resultTable. This
            // instance's state is never read.
            QueryResultTable clonedTable = new QueryResultTable();
            for (var i = 0; i < resultTable.Columns.Count; i++)
            {
                // Columns are added directly rather than through AddColumn, so duplicate names are
                // kept. Every column gets the same fieldId, which is null by default.
                clonedTable.columns.Add(new QueryResultColumn()
                {
                    ColumnName = resultTable.Columns[i].ColumnName,
                    DataType = resultTable.Columns[i].DataType,
                    FieldId = fieldId
                });
            }
            return clonedTable;
        }
        #endregion
    }
    #endregion
}
