/*
 * Three data formats; Json is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DataFormat
    {
        Json,
        Csv,
        Xml
    }
}
