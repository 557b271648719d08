/*
 * Data provider kinds; SQL is 0, so an unset provider reads SQL. Values follow declaration order.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ProviderType
    {
        SQL,
        Oracle,
        PostgreSQL,
        MySQL,
        Web,
        File,
        SalesForce,
        MariaDB,
        AmazonAuroraMySQL,
        AmazonAuroraPostgreSQL,
        GoogleCloudMySQL,
        GoogleCloudPostgreSQL,
        MemSQL,
        MongoDB,
        OleDb,
    }
}
