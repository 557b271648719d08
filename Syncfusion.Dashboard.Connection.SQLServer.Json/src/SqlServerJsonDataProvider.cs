/*
 * Exposes the SQL Server conversions through the generic JSON provider interface. Each method
 * casts its input to the expected connection type and returns null when that cast fails, the input
 * is null, or the result is not a T.
 */
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.JsonRepository;

namespace Syncfusion.Dashboard.Connection.SQLServer.Json
{
    public sealed class SqlServerJsonDataProvider : IJsonProvider
    {
        public T ToJson<T, U>(U model) where T : class
        {
            return (model as SQLServerConnection)?.ToJson() as T;
        }

        public T ToModel<T, U>(U json, DashboardContainer dashboard) where T : class
        {
            return (json as JsonSQLConnection)?.ToModelSQLServerConnection(dashboard) as T;
        }
    }
}
