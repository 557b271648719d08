namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Table information
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Defines fields
        /// </summary>
        private List<FieldInfo> fields = new List<FieldInfo>();

        /// <summary>
        /// Defines nestedColumnInfo
        /// </summary>
        private List<FieldInfo> nestedColumnInfo = new List<FieldInfo>();

        /// <summary>
        /// Defines tableRelationships
        /// </summary>
        private List<TableRelationship> tableRelationships = new List<TableRelationship>();

        /// <summary>
        /// Defines tempOdbcSchemaName
        /// </summary>
        private string tempOdbcSchemaName;

        /// <summary>
        /// Defines x position
        /// </summary>
        private double xposition;

        /// <summary>
        /// Defines y position
        /// </summary>
        private double yposition;

        /// <summary>
        /// Gets or sets the Caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the Fields
        /// </summary>
        public List<FieldInfo> Fields
        {
            get
            {
                return this.fields;
            }

            set
            {
                this.fields = value;
            }
        }

        /// <summary>
        /// Gets or sets the NestedColumnInfo
        /// </summary>
        public List<FieldInfo> NestedColumnInfo
        {
            get
            {
                return this.nestedColumnInfo;
            }

            set
            {
                this.nestedColumnInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the NodeType
        /// </summary>
        public NodeType NodeType { get; set; }

        /// <summary>
        /// Gets or sets the OracleSchemaName
        /// </summary>
        public string OracleSchemaName { get; set; }

        /// <summary>
        /// Gets or sets the ODBCSchemaName
        /// </summary>
        public string ODBCSchemaName
        {
            get
            {
                return this.tempOdbcSchemaName;
            }

            // A non-null name is also copied to OracleSchemaName, and null leaves that unchanged.
            // Since ShouldSerializeODBCSchemaName returns false, after a save and load the name
            // survives only in OracleSchemaName, and this getter then returns null.
            set
            {
                this.tempOdbcSchemaName = value;
                if (this.tempOdbcSchemaName != null)
                {
                    this.OracleSchemaName = this.tempOdbcSchemaName;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PrimaryKeyColumn
        /// </summary>
        public string PrimaryKeyColumn { get; set; }

        /// <summary>
        /// Gets or sets the SchemaName
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the TableKey
        /// </summary>
        public string TableKey { get; set; }

        /// <summary>
        /// Gets or sets the ExtractKey
        /// </summary>
        public string ExtractKey { get; set; }

        /// <summary>
        /// Gets or sets the TableRelationships
        /// </summary>
        public List<TableRelationship> TableRelationships
        {
            get
            {
                return this.tableRelationships;
            }

            set
            {
                this.tableRelationships = value;
            }
        }

        /// <summary>
        /// Gets or sets the UniqueColumnName
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Gets or sets the Xposition
        /// </summary>
        public double Xposition
        {
            get
            {
                return this.xposition;
            }

            // A nonzero value is also copied to LocationX. Zero is skipped, so it never clears an
            // existing LocationX: setting 150 gives LocationX 150, and setting 0 afterwards leaves
            // it at 150. Only LocationX is written out.
            set
            {
                this.xposition = value;
                if (!this.xposition.Equals(0))
                {
                    this.LocationX = this.xposition;
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocationX
        /// </summary>
        public double LocationX { get; set; }

        /// <summary>
        /// Gets or sets the Yposition
        /// </summary>
        public double Yposition
        {
            get
            {
                return this.yposition;
            }

            // Same rule as Xposition, applied to LocationY.
            set
            {
                this.yposition = value;
                if (!this.yposition.Equals(0))
                {
                    this.LocationY = this.yposition;
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocationY
        /// </summary>
        public double LocationY { get; set; }

        /// <summary>
        /// The ShouldSerializeODBCSchemaName
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeODBCSchemaName()
        {
            // Always false: the name is read on input but saved only through OracleSchemaName.
            return false;
        }

        /// <summary>
        /// The ShouldSerializeXposition
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeXposition()
        {
            // Always false: the value is read on input but saved only as LocationX.
            return false;
        }

        /// <summary>
        /// The ShouldSerializeYposition
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeYposition()
        {
            // Always false: the value is read on input but saved only as LocationY.
            return false;
        }

        public bool IsShared { get; set; }

        /// <summary>
        /// Gets or sets the source identifier
        /// </summary>
        public string SourceId { get; set; }
    }
}
