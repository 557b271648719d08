/*
 * Holds the settings for a live data connection: a publish flag, the connection string, the
 * provider type and the table name. The provider type setter changes four alternate spellings of
 * enum members into their counterparts before storing them, so reads return the counterpart.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Defines the <see cref="LiveConnectionSettings" />
    /// </summary>
    public class LiveConnectionSettings
    {
        /// <summary>
        /// Defines liveConnectionType
        /// </summary>
        private Syncfusion.Dashboard.Base.Data.ConnectionProviderType liveConnectionType;

        /// <summary>
        /// Gets or sets a value indicating whether IsPublish
        /// </summary>
        public bool IsPublish { get; set; }

        /// <summary>
        /// Gets or sets the LiveConnectionString
        /// </summary>
        public string LiveConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the LiveConnectionType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.ConnectionProviderType LiveConnectionType
        {
            get
            {
                return this.liveConnectionType;
            }

            set
            {
                // The value is stored first, and the switch below may then overwrite it.
                this.liveConnectionType = value;
                // Each case swaps one member for a differently cased member. For example,
                // assigning PostgreSQL makes the getter return PostgreSql, and assigning SSAS
                // returns Ssas.
                switch (this.liveConnectionType)
                {
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SQLite:
                        this.liveConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sqlite;
                        break;
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Salesforce:
                        this.liveConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SalesForce;
                        break;
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SSAS:
                        this.liveConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Ssas;
                        break;
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL:
                        this.liveConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSql;
                        break;
                    // Any other provider type is kept exactly as it was assigned.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the LiveTableName
        /// </summary>
        public string LiveTableName { get; set; }
    }
}
