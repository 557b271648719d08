/*
 * Whether requests use no authentication or HTTP Basic authentication.
 */
namespace Syncfusion.Dashboard.Core.Helpers
{
    public enum AuthenticationType
    {
        None,
        BasicHttpAuthentication
    }
}
