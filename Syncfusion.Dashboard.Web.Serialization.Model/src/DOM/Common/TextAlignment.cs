namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{
    /// <summary>
    /// Horizontal alignment of a widget's title or text.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }
}
