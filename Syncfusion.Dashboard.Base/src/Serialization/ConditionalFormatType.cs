/*
 * Format targets; Column is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ConditionalFormatType
    {
        Column,
        Row,

        Indication,
        Cell
    }
}
