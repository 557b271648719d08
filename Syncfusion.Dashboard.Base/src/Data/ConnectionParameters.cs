using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Contain the properties to hold the connection details.
    /// </summary>
    public class ConnectionParameters
    {
        /// <summary>
        /// Gets or sets the account key.
        /// </summary>
        /// <value>
        /// The account key.
        /// </value>
        public string AccountKey { get; set; }

        /// <summary>
        /// Gets or sets the name of the account.
        /// </summary>
        /// <value>
        /// The name of the account.
        /// </value>
        public string AccountName { get; set; }

        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public int AuthenticationType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secured login.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is secured login; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecuredLogin { get; set; }

        /// <summary>
        /// Gets or sets the azure access key.
        /// </summary>
        /// <value>
        /// The azure access key.
        /// </value>
        public string AzureAccessKey { get; set; }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public string Database { get; set; }

        /// <summary>
        /// Gets or sets the command timeout.
        /// </summary>
        /// <value>
        /// The command timeout.
        /// </value>
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Gets or sets the name of the DSN.
        /// </summary>
        /// <value>
        /// The name of the DSN.
        /// </value>
        public string DsnName { get; set; }

        /// <summary>
        /// The setter translates legacy enum members to their current spelling, so reading back may
        /// give a different member than the one written.
        /// </summary>
        private DsnType dsnType;

        /// <summary>
        /// Gets or sets the DSN type.
        /// </summary>
        /// <value>
        /// The DSN type.
        /// </value>
        public DsnType DsnType
        {
            get
            {
                return this.dsnType;
            }
            set
            {
                this.dsnType = value;
                // Only UserDSN and SystemDSN are remapped. Every other value is stored as given.
                switch (this.dsnType)
                {
                    case DsnType.UserDSN:
                        dsnType = DsnType.UserDsn;
                        break;
                    case DsnType.SystemDSN:
                        dsnType = DsnType.SystemDsn;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is DNS connection.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is DNS connection; otherwise, <c>false</c>.
        /// </value>
        public bool IsDnsConnection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is encrypted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is encrypted; otherwise, <c>false</c>.
        /// </value>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Gets or sets the name of the odbc driver.
        /// </summary>
        /// <value>
        /// The name of the odbc driver.
        /// </value>
        public string OdbcDriverName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        /// <value>
        /// The port number.
        /// </value>
        public string PortNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the type of the server.
        /// </summary>
        /// <value>
        /// The type of the server.
        /// </value>
        public int ServerType { get; set; }

        /// <summary>
        /// The default '\0' means no separator has been set.
        /// </summary>
        private char separator;

        /// <summary>
        /// Gets or sets the source file data separator.
        /// </summary>
        /// <value>
        /// Set the separator used by the source data file.
        /// </value>
        public char Separator
        {
            get { return this.separator; }
            set { this.separator = value; }
        }

        private string serviceName;

        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>
        /// The name of the service.
        /// </value>
        public string ServiceName
        {
            get
            {
                return this.serviceName;
            }
            set
            {
                this.serviceName = value;
            }
        }

        /// <summary>
        /// The public property name is lower-case and ShouldSerializesourceConnectionType returns
        /// false. The value is still read on load, but it is persisted only through
        /// SourceConnectionTypeOfAgent.
        /// </summary>
        private ConnectionProviderType tempSourceConnectionType;

        /// <summary>
        /// Gets or sets the source connection type.
        /// </summary>
        /// <value>
        /// The source connection type.
        /// </value>
        /// <remarks>
        /// The type of the connection provider to use when connecting to the source system.
        /// </remarks>
        public ConnectionProviderType sourceConnectionType
        {
            get
            {
                return this.tempSourceConnectionType;
            }

            set
            {
                this.tempSourceConnectionType = value;
                // Old spellings of the enum members are normalized to the current ones before the
                // value is stored.
                switch (this.tempSourceConnectionType)
                {
                    case ConnectionProviderType.SQLite:
                        this.tempSourceConnectionType = ConnectionProviderType.Sqlite;
                        break;
                    case ConnectionProviderType.Salesforce:
                        this.tempSourceConnectionType = ConnectionProviderType.SalesForce;
                        break;
                    case ConnectionProviderType.SSAS:
                        this.tempSourceConnectionType = ConnectionProviderType.Ssas;
                        break;
                    case ConnectionProviderType.PostgreSQL:
                        this.tempSourceConnectionType = ConnectionProviderType.PostgreSql;
                        break;
                }

                // Unknown never overwrites the agent value. This keeps a value that was already
                // deserialized from being reset by a later Unknown.
                if (this.tempSourceConnectionType != ConnectionProviderType.Unknown)
                {
                    this.SourceConnectionTypeOfAgent = this.tempSourceConnectionType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the source connection type of agent.
        /// </summary>
        /// <value>
        /// The type of the source connection type of agent.
        /// </value>
        public ConnectionProviderType SourceConnectionTypeOfAgent { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the type of the self service web resources.
        /// </summary>
        /// <value>
        /// The type of the self service web resources.
        /// </value>
        public int WebResourcesType { get; set; }

        /// <summary>
        /// Gets or sets the name of the screen.
        /// </summary>
        /// <value>
        /// The name of the screen.
        /// </value>
        public string ScreenName { get; set; }

        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        public string ClientID { get; set; }

        /// <summary>
        /// Gets or sets the client secret.
        /// </summary>
        /// <value>
        /// The client secret.
        /// </value>
        public string ClientSecret { get; set; }

        /// <summary>
        /// Gets or sets the name of the token.
        /// </summary>
        /// <value>
        /// The name of the token.
        /// </value>
        public string TokenName { get; set; }

        /// <summary>
        /// Gets or sets the o authentication redirect URL.
        /// </summary>
        /// <value>
        /// The o authentication redirect URL.
        /// </value>
        public string OAuthRedirectURL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is registered application.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is registered application; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegisteredApp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cloud.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cloud; otherwise, <c>false</c>.
        /// </value>
        public bool IsCloud { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is local.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Gets or sets the type of the cloud.
        /// </summary>
        /// <value>
        /// The type of the cloud.
        /// </value>
        public string CloudType { get; set; }

        /// <summary>
        /// Gets or sets the cloud link.
        /// </summary>
        /// <value>
        /// The cloud link.
        /// </value>
        public string CloudLink { get; set; }

        /// <summary>
        /// Gets or sets the name of the couldy user.
        /// </summary>
        /// <value>
        /// The name of the couldy user.
        /// </value>
        public string CloudUserName { get; set; }

        /// <summary>
        /// Gets or sets the cloud password.
        /// </summary>
        /// <value>
        /// The cloud password.
        /// </value>
        public string CloudPassword { get; set; }

        /// <summary>
        /// Always returning false keeps sourceConnectionType out of XML and designer serialization.
        /// The value is still read in and mirrored to SourceConnectionTypeOfAgent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializesourceConnectionType()
        {
            return false;
        }

        public string ServiceId { get; set; }

        public string UserId { get; set; }

        public string OAuthModel { get; set; }

        public string WebUrl { get; set; }

        /// <summary>
        /// No limit is enforced here. A value of 0 is simply the default int.
        /// </summary>
        public int MaxRows { get; set; }
    }
}
