namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Position of a gauge's scale labels relative to the scale.
    /// </summary>
    public enum ScaleLabelPosition
    {
        Inside,
        Outside
    }
}
