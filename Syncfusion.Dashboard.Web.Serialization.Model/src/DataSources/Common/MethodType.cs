/*
 * Two request methods declared on one line; Get is 0 and the default, Post is 1.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum MethodType
    {
        Get, Post
    }
}
