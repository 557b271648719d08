/*
 * Shares its name with Data.AuthenticationType but has different members; None is 0.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum AuthenticationType
    {
        None,
        BasicHttpAuthentication,
        OAuth
    }
}
