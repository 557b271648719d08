/*
 * Holds one connection and swaps it for the connection it ports against a report data extension.
 */
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Helpers;

namespace Syncfusion.Dashboard.CoreHelpers
{
    public class ConnectionPorter
    {
        private ConnectionBase Connection { get; set; }

        public ConnectionPorter(ConnectionBase connection)
        {
            Connection = connection;
        }
        public ConnectionBase PortConnection(IDataExtension reportConnection)
        {
            // The stored connection is overwritten, so a later call ports from this result, not
            // the constructor's connection.
            this.Connection = Connection.PortConnection(reportConnection);
            return this.Connection;
        }
    }
}
