namespace Syncfusion.Dashboard.Service.Base
{
    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using Npgsql;

    /// <summary>
    /// The members of DashboardDesignerHelper that the services beside it use: the host's designer instance and the intermediate database's connection.
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        internal static IDashboardDesignerController designerInstance = null;

        /// <summary>
        /// Get the connection string of portable PostgreSQL database (connectionStrings "PortablePostgreSQLDatabase").
        /// </summary>
        public static string GetConnectionStringOfPortablePostgreSQLDatabase(Thread threadObj = null)
        {
            var portableDatabaseFilePath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), @"..\..\..\", "Database"));
            if (threadObj != null)
            {
                threadObj.Abort();
            }

            return ConfigurationManager.ConnectionStrings["PortablePostgreSQLDatabase"]?.ConnectionString ?? string.Empty;
        }

        public static Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder GetConnectionStringBuilderForIntermediateDb(string connectionString, string dbType)
        {
            Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder connectionStringBuilder = new Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder();
            // dbType must not be null, or ToLower throws. A value other than "sql" or "postgresql"
            // returns a builder without any target connection settings.
            switch (dbType.ToLower())
            {
                case "sql":
                    connectionStringBuilder.TargetConnectionType = Web.Data.Handler.Model.ConnectionType.SqlServer;
                    connectionStringBuilder.ConnectionParametersInfo = new Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionParametersInfo
                    {
                        SqlConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.SqlConnectionParameters
                        {
                            ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                        }
                    };

                    break;
                case "postgresql":
                    connectionStringBuilder.TargetConnectionType = Web.Data.Handler.Model.ConnectionType.PostgreSql;
                    // In this branch the builder's existing ConnectionParametersInfo is used
                    // rather than a new one created, unlike the sql branch.
                    connectionStringBuilder.ConnectionParametersInfo.PostgreSqlConnectParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.PostgreSqlConnectParameters
                    {
                        ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                    };
                    break;
            }
            return connectionStringBuilder;
        }
    }
}
