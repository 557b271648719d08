using System;

using Syncfusion.Dashboard.Connection.SQLServer.Json;
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Connection.SQLServer.Properties;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Plugin;

namespace Syncfusion.Dashboard.Connection.SQLServer
{
    /// <summary>
    /// Registers the relational database source under the "Database" category at sort position 2.
    /// </summary>
    public class SQLServerPlugin : ConnectionPluginBase
    {
        public SQLServerPlugin()
        {

        }

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        public override string CategoryName { get { return "Database"; } }

        /// <summary>
        /// Gets the index of the sort.
        /// </summary>
        /// <value>
        /// The index of the sort.
        /// </value>
        public override int SortIndex { get { return 2; } }

        /// <summary>
        /// Gets a value indicating whether this instance is relational.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is relational; otherwise, <c>false</c>.
        /// </value>
        public override bool IsRelational
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the UID.
        /// </summary>
        /// <value>
        /// The UID.
        /// </value>
        public override Guid UID
        {
            // The plugin reuses the connection's UID constant so that the plugin and the
            // connections it builds carry the same identity.
            get { return SQLServerConnection.SQLServerPluginUID; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            // The display name comes from resources so it can be localized.
            get { return Resources.PluginName; }
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>
        /// The author.
        /// </value>
        public override string Author
        {
            get { return "Example Vendor"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public override string Description
        {
            // An empty string is returned, never null.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the data provider.
        /// </summary>
        /// <value>
        /// The data provider.
        /// </value>
        public override object DataProvider
        {
            // A new provider instance is created on every read, so callers do not share provider
            // state.
            get { return new SqlServerJsonDataProvider(); }
        }

        /// <summary>
        /// Builds the new connection.
        /// </summary>
        public override ConnectionBase BuildNewConnection(Core.DashboardContainer container)
        {
            // Each new connection gets a fresh id in "N" format, 32 hex digits with no hyphens or
            // braces. The initializer runs after the constructor, so these preset server and
            // catalog values override whatever the constructor set. The user name and password
            // start empty for the user to supply. IntegratedSecurity is false so the explicit
            // user name and password are the ones applied.
            return new SQLServerConnection(container, Guid.NewGuid().ToString("N"), "SQL Server Connection", null)
                       {DataSource = "datastore.example,1433",
                        UserName = string.Empty,
                        Password = string.Empty,
                        IntegratedSecurity = false,
                        InitialCatalog = "WebDesignerBuffer"
                       };
        }
    }
}
