/*
 * Data formats numbered 0 to 3 in order; Json is the default value 0.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum DataFormat
    {
        Json,
        Csv,
        Xml,
        Object
    }
}
