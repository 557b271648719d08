/*
 * Three query modes declared on one line; Simple is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources
{
    public enum QueryMode
    {
        Simple, Advanced, Reports
    }
}
