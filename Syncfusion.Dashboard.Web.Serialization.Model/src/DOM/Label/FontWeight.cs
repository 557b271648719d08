/*
 * Label font weight with two members; Normal is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label
{
    public enum FontWeight
    {
        Normal,
        Bold
    }
}
