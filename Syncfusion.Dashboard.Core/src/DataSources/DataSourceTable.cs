namespace Syncfusion.Dashboard.Core.DataSources
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;



    /// <summary>
    /// Object used for DataSource table representation. 
    /// </summary>
    public class DataSourceTable
    {
        /// <summary>
        /// Chains to the parameterless constructor so Bounds is created on every path.
        /// </summary>
        public DataSourceTable(string id) : this()
        {
            this.Id = id;
        }
        public DataSourceTable()
        {
            // Every table starts with a bounds object. The view and programmability Clone methods
            // write into it directly.
            this.Bounds = new DataSourceTableBounds();
        }

        #region Properties

        /// <summary>
        /// Created on first access, so Fields is never null.
        /// </summary>
        private Lazy<List<DataSourceField>> fields = new Lazy<List<DataSourceField>>();
        public List<DataSourceField> NestedColumnInfo = new List<DataSourceField>();
        /// <summary>
        /// Gets or sets the table bounds.
        /// </summary>
        /// <value>
        /// The bounds.
        /// </value>
        public DataSourceTableBounds Bounds
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the table identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the table.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the connection identifier.
        /// </summary>
        /// <value>
        /// The connection identifier.
        /// </value>
        public string ConnectionId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the schema.
        /// </summary>
        /// <value>
        /// The schema.
        /// </value>
        public string Schema
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shared.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is shared; otherwise, <c>false</c>.
        /// </value>
        public bool IsShared
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the dataset identifier.
        /// </summary>
        /// <value>
        /// The dataset identifier.
        /// </value>
        public string SourceId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alias for the table, this will be used to show the table name in the field explorer list instead
        /// of table name.
        /// </summary>
        public string Alias
        {
            get;
            set;
        }
        /// <summary>
        /// Creates a Table identifier using ConnectionId + "." + Table Id.
        /// </summary>
        /// <value>
        /// The table identifier.
        /// </value>
        public string TableIdentifier
        {
            get
            {
                // Empty when either part is blank. ConnectionId "c1" and Id "t1" give "c1.t1",
                // formatted the same in every culture.
                if (!string.IsNullOrWhiteSpace(this.ConnectionId) && !string.IsNullOrWhiteSpace(this.Id))
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.ConnectionId, this.Id);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the column which will be revealed by the table. 
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        public List<DataSourceField> Fields
        {
            get
            {
                return this.fields.Value;
            }
        }

        /// <summary>
        /// Adds the data source fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        public void AddDataSourceFields(List<DataSourceField> fields)
        {
            // Appends without checking duplicates. Passing null throws from List.AddRange.
            this.Fields.AddRange(fields);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies to DataSourceTable.
        /// </summary>
        /// <returns></returns>
        public virtual DataSourceTable Clone()
        {
            var table = new DataSourceTable
            {
                Id = this.Id,
                Name = this.Name,
                Schema = this.Schema,
                ConnectionId = this.ConnectionId
            };
            // A new bounds object, so moving the copy does not move the original.
            table.Bounds = this.Bounds?.Clone();
            table.IsShared = this.IsShared;
            table.SourceId = this.SourceId;
            table.Alias = this.Alias;
            // Each field goes through its own Clone, so the copy gets new field objects.
            table.Fields.AddRange(this.Fields.Select(f => f.Clone()).ToList());
            return table;
        }

        #endregion
    }
}
