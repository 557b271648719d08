/*
 * File kinds numbered 0 to 3; Excel is the default value 0 and Csv is 3.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum FileType
    {
        Excel,
        Json,
        Text,
        Csv
    }
}
