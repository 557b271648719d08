/*
 * Label text decoration with two members; None is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label
{
    public enum TextDecoration
    {
        None,
        Underline
    }
}
