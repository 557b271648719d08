namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Core.Connection;

    /// <summary>
    /// Defines the <see cref="MongoDBConnectParameters" />
    /// </summary>
    [Serializable]
    public class MongoDBConnectParameters
    {

        /// <summary>
        /// Gets or sets ServerName of MongoDB
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets Port of MongoDB
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets Database of MongoDB
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// Gets or sets whether SCRAM authentication is enabled or not
        /// </summary>
        public Boolean IsScramAuthEnabled { get; set; }

        /// <summary>
        /// Gets or sets Username provided to connect MongoDB
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets Password provided to connect MongoDB
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets Authentication Database which is used for Username authentication.
        /// </summary>
        public string AuthenticationDatabase { get; set; }

        /// <summary>
        /// Gets or sets the selctedTable for connection parameters with filter definition. (If filter applied)
        /// </summary>
        public List<TableSchemaInfo> SelectedTableSchema { get; set; }

        /// <summary>
        /// Gets DataProviderType 
        /// </summary>
        public ProviderType DataProviderType => ProviderType.MongoDB;

        /// <summary>
        /// Gets or sets RefreshInterval
        /// </summary>
        public RefreshInterval RefreshInterval { get; set; }

    }
}
