/*
 * Grid colour choices numbered 0 to 3 in order; SingleColor is the default value 0.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    public enum ColorType
    {
        SingleColor,
        GradientColor,
        Text,
        Background
    }
}
