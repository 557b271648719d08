/*
 * Data source providers numbered 0 to 20 in declaration order; SQL is the default value 0.
 * Inserting a member shifts every later value, such as Google at 20.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum ProviderType
    {
        SQL,
        AzureSQLDataWarehouse,
        Oracle,
        PostgreSQL,
        Redshift,
        MySQL,
        MariaDB,
        AmazonAuroraMySQL,
        MemSQL,
        AmazonAuroraPostgreSQL,
        GoogleCloudMySQL,
        GoogleCloudPostgreSQL,
        WEB,
        File,
        Salesforce,
        MongoDB,
        Jalritia,
        OData,
        Excel,
        Parquet,
        Google
    }
}
