namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Defines the <see cref="ConnectionSettings" />: how a data source connects to its provider
    /// </summary>
    public class ConnectionSettings
    {
        /// <summary>
        /// Defines connectionType
        /// </summary>
        private ConnectionProviderType connectionType;

        /// <summary>
        /// Defines relationalReports
        /// </summary>
        private List<RelationalReportSettings> relationalReports = new List<RelationalReportSettings>();

        /// <summary>
        /// Gets or sets the CubeName
        /// </summary>
        public string CubeName { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionOption
        /// </summary>
        public ConnectionOption ConnectionOption { get; set; }

        /// <summary>
        /// Gets or sets the ConnectOption
        /// </summary>
        public ConnectOption ConnectOption { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionParameters
        /// </summary>
        public ConnectionParameters ConnectionParameters { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionType
        /// </summary>
        public ConnectionProviderType ConnectionType
        {
            get
            {
                return this.connectionType;
            }

            // Folds the alternate spellings onto one member each, as LiveConnectionSettings does:
            // SQLite to Sqlite, Salesforce to SalesForce, SSAS to Ssas and PostgreSQL to PostgreSql.
            set
            {
                this.connectionType = value;
                switch (this.connectionType)
                {
                    case ConnectionProviderType.SQLite:
                        this.connectionType = ConnectionProviderType.Sqlite;
                        break;
                    case ConnectionProviderType.Salesforce:
                        this.connectionType = ConnectionProviderType.SalesForce;
                        break;
                    case ConnectionProviderType.SSAS:
                        this.connectionType = ConnectionProviderType.Ssas;
                        break;
                    case ConnectionProviderType.PostgreSQL:
                        this.connectionType = ConnectionProviderType.PostgreSql;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the OdbcDbmsServerType
        /// </summary>
        public OdbcDbmsType OdbcDbmsServerType { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionString
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the QueryParameters of a stored procedure
        /// </summary>
        public ObservableCollection<QueryParameters> QueryParameters { get; set; }

        /// <summary>
        /// Gets or sets the StoredProcedureName
        /// </summary>
        public string StoredProcedureName { get; set; }

        /// <summary>
        /// Gets or sets the DashboardParameters
        /// </summary>
        public List<DashboardParameter> DashboardParameters { get; set; }

        /// <summary>
        /// Gets or sets the RelationalReports; starts empty
        /// </summary>
        public List<RelationalReportSettings> RelationalReports
        {
            get
            {
                return this.relationalReports;
            }

            set
            {
                this.relationalReports = value;
            }
        }

        /// <summary>
        /// Gets or sets the TableName
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsInternalEncrypted
        /// </summary>
        public bool IsInternalEncrypted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsExtractMode
        /// </summary>
        public bool IsExtractMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsQueryMode
        /// </summary>
        public bool IsQueryMode { get; set; }

        /// <summary>
        /// Gets or sets the QueryText
        /// </summary>
        public string QueryText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsLoadAllData
        /// </summary>
        public bool IsLoadAllData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsEncrypted
        /// </summary>
        public bool IsEncrypted { get; set; }
    }
}
