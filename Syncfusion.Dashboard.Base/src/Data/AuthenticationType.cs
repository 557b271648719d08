/*
 * Two authentication kinds; Windows is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum AuthenticationType
    {
        Windows,
        Server
    }
}
