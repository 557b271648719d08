namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Position of a gauge's ticks relative to the scale.
    /// </summary>
    public enum TicksPosition
    {
        Inside,
        Outside
    }
}
