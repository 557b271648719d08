/*
 * Grid conditional format targets numbered 0 to 4; Column is the default value 0.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    public enum ConditionalFormatType
    {
        Column,
        Row,
        Indication,
        Cell,
        OnGridColumn
    }
}
