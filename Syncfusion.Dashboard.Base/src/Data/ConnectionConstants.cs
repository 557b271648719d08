using System.Data.Common;
using System.Data.SqlClient;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    ///     Contains constants related to data connection.
    /// </summary>
    public sealed class ConnectionConstants
    {
        /// <summary>
        /// Holds connection-string keyword names. The private constructor prevents instances.
        /// </summary>
        private ConnectionConstants()
        {
        }

        /// <summary>
        /// The database
        /// </summary>
        public const string Database = "Database";

        /// <summary>
        /// The data source
        /// </summary>
        public const string DataSource = "Data Source";

        /// <summary>
        /// The driver
        /// </summary>
        public const string Driver = "Driver";

        /// <summary>
        /// The initial catalog
        /// </summary>
        public const string InitialCatalog = "Initial Catalog";

        /// <summary>
        /// The my sql password
        /// </summary>
        public const string MySqlPassword = "Pwd";

        /// <summary>
        /// The my sql user identifier
        /// </summary>
        public const string MySqlUserId = "uid";

        /// <summary>
        /// The password
        /// </summary>
        public const string Password = "Password";

        /// <summary>
        /// The port
        /// </summary>
        public const string Port = "Port";

        /// <summary>
        /// The provider
        /// </summary>
        public const string Provider = "Provider";

        /// <summary>
        /// The server
        /// </summary>
        public const string Server = "Server";

        /// <summary>
        /// The trusted connection
        /// </summary>
        public const string TrustedConnection = "Trusted_Connection";

        /// <summary>
        /// The user identifier
        /// </summary>
        public const string UserId = "User ID";
    }
}
