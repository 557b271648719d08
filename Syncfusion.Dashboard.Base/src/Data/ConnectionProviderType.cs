/*
 * Connection provider kinds, numbered by position except for one pinned value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectionProviderType
    {
        Files,
        Hive,
        SqlServer,
        Sqlite,
        Odbc,
        SalesForce,
        Twitter,
        /// <summary>
        /// The numbers 7 and 8 go unused here: the members above run from 0 to 6, this one is
        /// pinned to 9, and the later members continue from 10. Names that differ only in letter
        /// case are separate members with separate values.
        /// </summary>
        AzureTableStorage = 9,
        WebDataConnector,
        Ssas,
        PostgreSql,
        OdbcAnsiSql,
        SQLite,
        Salesforce,
        SSAS,
        PostgreSQL,
        Oracle,
        MySQL,
        MariaDB,
        AmazonAuroraMySQL,
        AmazonAuroraPostgreSQL,
        GoogleCloudMySQL,
        GoogleCloudPostgreSQL,
        MemSQL,
        Jalritia,
        Unknown,
        Access,
        Snowflake,
        Standard
    }
}
