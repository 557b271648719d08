namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Collections.Generic;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;

    /// <summary>
    /// Defines the <see cref="DataSource" />: one data source of a dashboard package, written as
    /// the XML root element DataSource (a .syds file or a DataSources/*.xml entry)
    /// </summary>
    public class DataSource
    {
        /// <summary>
        /// Defines initialFilters
        /// </summary>
        private List<FilterColumnSettings> initialFilters = new List<FilterColumnSettings>();

        /// <summary>
        /// Defines treeViewSchemaInfo
        /// </summary>
        private List<Table> treeViewSchemaInfo = new List<Table>();

        /// <summary>
        /// Defines userFilters
        /// </summary>
        private List<UserFilter> userFilters = new List<UserFilter>();

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the DatabaseType
        /// </summary>
        public ConnectionType DatabaseType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsEncrypted
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether CanWrite
        /// </summary>
        public bool CanWrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsDipMode
        /// </summary>
        public bool IsDipMode { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionProperties
        /// </summary>
        public ConnectionSettings ConnectionProperties { get; set; }

        /// <summary>
        /// Gets or sets the SourceConnectionParameters
        /// </summary>
        public SourceConnection SourceConnectionParameters { get; set; }

        /// <summary>
        /// Gets or sets the TempConnectionString
        /// </summary>
        public string TempConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the LiveConnectionProperties
        /// </summary>
        public LiveConnectionSettings LiveConnectionProperties { get; set; }

        /// <summary>
        /// Gets or sets the PublishSettings
        /// </summary>
        public PublishSettings PublishSettings { get; set; }

        /// <summary>
        /// Gets or sets the TreeViewSchemaInfo: the tables with their fields; starts empty
        /// </summary>
        public List<Table> TreeViewSchemaInfo
        {
            get
            {
                return this.treeViewSchemaInfo;
            }

            set
            {
                this.treeViewSchemaInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the InitialFilters; starts empty
        /// </summary>
        public List<FilterColumnSettings> InitialFilters
        {
            get
            {
                return this.initialFilters;
            }

            set
            {
                this.initialFilters = value;
            }
        }

        /// <summary>
        /// Gets or sets the TableRelationshipInformation
        /// </summary>
        public List<TableRelation> TableRelationshipInformation { get; set; }

        /// <summary>
        /// Gets or sets the UserFilters; starts empty
        /// </summary>
        public List<UserFilter> UserFilters
        {
            get
            {
                return this.userFilters;
            }

            set
            {
                this.userFilters = value;
            }
        }
    }
}
