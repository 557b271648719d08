/*
 * Widget contract that gives its WidgetAppearance through a read-only property.
 */
namespace Syncfusion.Dashboard.Core.Widget
{
    public interface IWidgetAppearance
    {
        WidgetAppearance Appearance { get; }
    }
}
