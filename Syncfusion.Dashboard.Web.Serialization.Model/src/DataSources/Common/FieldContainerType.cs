/*
 * Field container kinds numbered 0 to 5; None is 2, so the default value 0 is Numeric.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum FieldContainerType
    {
        Numeric,
        Non_Numeric,
        None,
        Axis,
        Column,
        Value
    }
}
