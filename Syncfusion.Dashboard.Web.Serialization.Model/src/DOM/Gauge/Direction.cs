/*
 * Gauge direction with two members; HighIsGood is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Gauge
{
    public enum Direction
    {
        HighIsGood,
        LowIsGood
    }
}
