/*
 * File kinds; Excel is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum FileType
    {
        Excel,
        Json,
        Text,
        Csv
    }
}
