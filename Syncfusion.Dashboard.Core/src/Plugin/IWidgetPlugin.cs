/*
 * Widget plugin contract: supplies an HTML provider and builds new widget configurations.
 */
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.Plugin
{
	public interface IWidgetPlugin : IPlugin
	{
		IHTMLProvider HtmlProvider { get; }
		WidgetConfigurationBase BuildNewWidget();
	}
}
