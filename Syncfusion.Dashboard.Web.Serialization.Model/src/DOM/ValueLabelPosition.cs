namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Position of a gauge's value label.
    /// </summary>
    public enum ValueLabelPosition
    {
        Inside,
        Cover
    }
}
