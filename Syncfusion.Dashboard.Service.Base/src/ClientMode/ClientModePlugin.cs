namespace Syncfusion.Dashboard.Service.Base.ClientMode
{
    using System;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Plugin;

    /// <summary>
    /// Registers the client-mode connection: the designer's web and file sources, which it copies into the
    /// intermediate database (DashboardDesignerHelper.GetConnectionId("clientmodeConnections")).
    /// </summary>
    public class ClientModePlugin : ConnectionPluginBase
    {
        /// <summary>
        /// The UID of the client-mode plug-in; connections it builds carry the same id.
        /// </summary>
        public static readonly Guid ClientModePluginUID = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e23");

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        public override string CategoryName { get { return "Client Mode"; } }

        /// <summary>
        /// Gets a value indicating whether this instance is relational.
        /// </summary>
        public override bool IsRelational
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public override Guid UID
        {
            get { return ClientModePluginUID; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get { return "Client Mode"; }
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        public override string Author
        {
            get { return "Example Vendor"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the data provider: none, the sources are read by DataServiceHelper.
        /// </summary>
        public override object DataProvider
        {
            get { return null; }
        }

        /// <summary>
        /// Builds the new connection.
        /// </summary>
        public override ConnectionBase BuildNewConnection(DashboardContainer container)
        {
            return new ClientModeConnection(container, Guid.NewGuid().ToString("N"), "Client Mode Connection");
        }
    }
}
