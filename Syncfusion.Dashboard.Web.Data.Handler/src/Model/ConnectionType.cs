namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// The kind of a source or of the intermediate (target) database.
    /// </summary>
    public enum ConnectionType
    {
        SqlServer,
        PostgreSql,
        Web,
        SalesForce,
        Mongo,
        Excel,
        Json,
        Csv,
        Text
    }
}
