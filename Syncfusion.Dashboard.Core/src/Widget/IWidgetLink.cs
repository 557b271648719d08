/*
 * Widget link settings: the link kind, an on/off switch and the link itself.
 */
namespace Syncfusion.Dashboard.Core.Widget
{
	public interface IWidgetLink
	{
        LinkType LinkType { get; set; }
        bool IsLinkEnabled { get; set; }
        WidgetLink Link { get; set; }
	}
}
