namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Width of a gauge range; no member is used by the designer model yet.
    /// </summary>
    public enum RangeWidth
    {
    }
}
