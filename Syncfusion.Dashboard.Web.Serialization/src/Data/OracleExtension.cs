using System.Collections.Generic;
using System.Data;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// Oracle's connection properties (ServerName, Service, Port, Username, Password, Database). The registry serves no
    /// Oracle provider for .NET Framework, so this build makes no database calls: the connection test says so and the
    /// other calls return nothing.
    /// </summary>
    public class OracleExtension : DataExtension
    {
        public override bool ValidateConnection(string connectionString)
        {
            return false;
        }

        public override bool IsTestConnection(out string error)
        {
            error = "No Oracle data provider is available in this build.";
            return false;
        }

        public override DataTable GetDatabases()
        {
            return null;
        }

        public override DataTable GetTableData()
        {
            return null;
        }

        public override DataTable GetQuerySchema()
        {
            return null;
        }

        public override Dictionary<string, DataTable> GetSchema()
        {
            return null;
        }

        public override DataTable GetSchemaSize()
        {
            return null;
        }
    }
}
