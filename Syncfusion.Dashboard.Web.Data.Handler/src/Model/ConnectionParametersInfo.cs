/*
 * Groups one parameters object per kind of connection (SQL Server, PostgreSQL, web, Excel, CSV,
 * JSON, Salesforce, MongoDB), so a single object can describe both a source and the intermediate
 * database. ConnectionStringBuilder creates one for each of its instances.
 */
namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;

    /// <summary>
    /// The parameters of each kind of connection; the one matching the connection type is set.
    /// </summary>
    public class ConnectionParametersInfo
    {
        public SqlConnectionParameters SqlConnectionParameters { get; set; }

        public PostgreSqlConnectParameters PostgreSqlConnectParameters { get; set; }

        public WebConnectionParameters WebConnectionParameters { get; set; }

        public ExcelConnectionParameters ExcelConnectionParameters { get; set; }

        public CsvConnectionParameters CsvConnectionParameters { get; set; }

        public JsonConnectionParameters JsonConnectionParameters { get; set; }

        public SalesForceConnectionParameters SalesForceConnectionParameters { get; set; }

        public MongoDBConnectionParameters MongoDBConnectionParameters { get; set; }
    }
}
