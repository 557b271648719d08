namespace Syncfusion.Dashboard.Web.Serialization.Model.Connection
{
    /// <summary>
    /// Provider-specific connection properties of a designer data source; no member is used by the designer model yet.
    /// </summary>
    public class ConnectionProperties
    {
    }
}
